namespace HyperDodgeSpaceStuff.Screens
{
    /// <summary>
    /// Base of every screen. ScreenManager creates it, calls Initialize, then Activity once a
    /// frame until MoveToScreen asks for the next screen, and then Destroy.
    /// </summary>
    public class Screen
    {
        private string strNextScreen;

        /// <summary>
        /// Content is loaded and kept by ContentCentre, so the name only labels the screen's
        /// content.
        /// </summary>
        public Screen(string strContentManagerName)
        {
        }

        public string _NextScreen
        {
            get { return strNextScreen; }
        }

        public virtual void Initialize()
        {
        }

        public virtual void Activity(bool firstTimeCalled)
        {
        }

        public virtual void Destroy()
        {
        }

        /// <summary>
        /// The move happens after this frame's Activity has returned.
        /// </summary>
        public void MoveToScreen(string strScreenType)
        {
            strNextScreen = strScreenType;
        }
    }
}
