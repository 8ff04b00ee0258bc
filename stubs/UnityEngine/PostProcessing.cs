// Stand-in for the post-processing stack: the profile asset a location refers to (no effects).
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject
    {
    }
}
