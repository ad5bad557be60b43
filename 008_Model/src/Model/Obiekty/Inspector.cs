namespace Model.Obiekty
{
    /// <summary>
    /// The person who carries out and signs the tests.
    /// </summary>
    public class Inspector
    {
        public Inspector()
        {
        }

        public Inspector(string name)
        {
            Name = name;
        }

        public long ID { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }
    }
}
