// Stand-in for the SimpleSQL plug-in: a script names the namespace in a using but uses none of its members.
namespace SimpleSQL
{
}
