// Stand-in for Unity's UI components (not Unity itself): they keep the values scripts set.
// Below them, empty namespaces that src's `using` lines name: Google Play Games, the social
// platforms and Facebook's MiniJSON.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.SocialPlatforms { }
namespace GooglePlayGames { }
namespace GooglePlayGames.BasicApi { }
namespace GooglePlayGames.BasicApi.SavedGame { }
namespace Facebook.MiniJSON { }
