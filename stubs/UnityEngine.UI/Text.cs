// Stand-in for Unity UI's Text: holds the text that the host's screen command shows.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}
