namespace Chemistry.Class
{
    /// <summary>
    /// Element description; EPeriodicTable only creates one (with "1") and calls nothing on it.
    /// </summary>
    public class ElementDescription
    {
        private string _id;
        public ElementDescription(string id)
        {
            _id = id;
        }
    }
}
