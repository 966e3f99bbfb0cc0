// Stand-in for the JsonFx.Json library: a script names the namespace in a using but uses none of its members.
namespace JsonFx.Json
{
}
