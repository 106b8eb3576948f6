namespace zoom_custom_ui_wpf.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// Inserts the separator every substringLength characters, between pieces only, working
        /// from the end so earlier offsets stay valid.
        /// </summary>
        public static string SplitByCharacters(this string text, int substringLength, string characters)
        {
            for (var i = (text.Length - 1) / substringLength; i > 0; i--)
                text = text.Insert(i * substringLength, characters);

            return text;
        }
    }
}
