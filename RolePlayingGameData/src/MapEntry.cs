namespace RolePlayingGameData
{
    /// <summary>
    /// An object of the game's world together with the asset name it was loaded under.
    /// </summary>
    public class MapEntry<T>
    {
        string contentName;
        public string ContentName
        {
            get { return contentName; }
            set { contentName = value; }
        }

        T content;
        public T Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
