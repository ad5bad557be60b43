using System;
using System.Text;

/// <summary>
/// Klasa formatująca datę/czas na format zgodny z SQL 
/// </summary>
public class DateTimeConverter
{
    /// <summary>
    /// Metoda pobierająca datę/czas skonwertowaną na format zgodny z SQL
    /// </summary>
    /// <returns>datę/czas skonwertowaną na format zgodny z SQL</returns>
    public static string getConvertedDate(DateTime date)
    {
        StringBuilder convertedDateString = new StringBuilder();
        convertedDateString.Append(date.Year + "-" + date.Month + "-" + date.Day + " ");
        convertedDateString.Append(date.Hour + ":" + date.Minute + ":" + date.Second + ":" + date.Millisecond);
        return convertedDateString.ToString();
    }

    /// <summary>
    /// Metoda pobierająca datę/czas z formatu SQL
    /// </summary>
    /// <returns>datę/czas w zdefiniowanym formacie</returns>
    public static DateTime getConvertedDate(string dateTime)
    {
        string[] element = dateTime.Split(' ');
        string[] date = element[0].Split('-');
        string[] time = element[1].Split(':');
        DateTime convertedDate = new DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]));
        convertedDate = convertedDate.AddMilliseconds(double.Parse(time[3]));
        return convertedDate;
    }
}
