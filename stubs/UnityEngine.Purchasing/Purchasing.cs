// Stand-in for Unity's in-app purchasing module (UnityEngine.Purchasing): vehicleSelection imports
// the namespace and calls nothing in it.
namespace UnityEngine.Purchasing
{
}
