namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// This is a very simple data class. It only has a string
    /// to show. You could have any sort of information you would
    /// like in here like icons, images, etc.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Row number as decimal text, which CellView parses into collection indexes.
        /// </summary>
        public string someText;
    }
}
