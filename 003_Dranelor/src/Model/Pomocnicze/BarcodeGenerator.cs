using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Model.Pomocnicze
{
    /// <summary>
    /// Label codes for the label printers, drawn by ZXing.Net.
    /// </summary>
    public static class BarcodeGenerator
    {
        public static Image GenerateQRCode(string text)
        {
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE;
            writer.Options = new QrCodeEncodingOptions { Width = 200, Height = 200, Margin = 1, CharacterSet = "UTF-8" };
            return writer.Write(text);
        }

        public static Image GenerateBarcode(string text)
        {
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.CODE_128;
            writer.Options = new EncodingOptions { Width = 300, Height = 100, Margin = 10 };
            return writer.Write(text);
        }
    }
}
