// Stand-in for the parts of Unity's post-processing stack that src/UnityEngine/PostProcessing does not
// hold (nothing is rendered here): the behaviour holds its profile and enabled state, and
// GraphicsUtils.Destroy destroys as Object.Destroy does.
namespace UnityEngine.PostProcessing
{
	public class PostProcessingBehaviour : MonoBehaviour
	{
		public PostProcessingProfile profile;
	}

	/// <summary>A profile asset; it holds no settings here.</summary>
	public class PostProcessingProfile : Object
	{
	}

	public static class GraphicsUtils
	{
		public static void Destroy(Object obj) { Object.Destroy(obj); }
	}
}
