// Stand-in for UnityEngine.Events (Unity is not here). A script names the namespace and uses nothing of
// it; this one delegate is what makes the namespace exist.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
