// Stand-in for UnityEngine (Unity engine): placeholder, filled in below.
namespace UnityEngine
{
}
