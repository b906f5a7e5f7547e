// Stand-in for the post-processing stack's PostProcessingBehaviour, its profile's depth of field
// switch and GraphicsUtils.Destroy (MaterialFactory is the game's own, in src/). Not its code.
namespace UnityEngine.PostProcessing
{
    public class DepthOfFieldModel
    {
        public bool enabled { get; set; }
    }

    public class PostProcessingProfile
    {
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) { Object.Destroy(obj); }
    }
}
