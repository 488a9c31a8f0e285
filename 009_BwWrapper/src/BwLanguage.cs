namespace BwWrapper
{
    /// <summary>
    /// One Field entry of the language XML: the text Value for the control Name in ClassName.
    /// </summary>
    public class BwLanguage
    {
        public string ClassName { get; set; } = "";
        public string Name { get; set; } = "";
        public string Value { get; set; } = "";
        public string Comment { get; set; } = "";

        public BwLanguage()
        {
        }

        public BwLanguage(string ClassName, string Name, string Value, string Comment)
        {
            this.ClassName = ClassName;
            this.Name = Name;
            this.Value = Value;
            this.Comment = Comment;
        }
    }
}
