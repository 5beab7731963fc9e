// Stand-in for the Unity engine (UnityEngine.UI): the sprite an Image shows.
namespace UnityEngine.UI
{
    public partial class Image
    {
        public Sprite sprite { get; set; }
    }
}
