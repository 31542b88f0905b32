// Stand-in for the SimpleJSON library: CommonData names its namespace and uses nothing of it.
namespace SimpleJSON
{
}
