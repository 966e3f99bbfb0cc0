// Stand-in for the maker's ObveZa.MonoBehaviour.Oops library part: a script names the namespace in a
// using but uses none of its members.
namespace ObveZa.MonoBehaviour.Oops
{
}
