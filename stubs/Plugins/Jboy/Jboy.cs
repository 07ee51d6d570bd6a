// Stand-in for the Jboy plug-in: the game names its namespace and uses nothing from it.
namespace Jboy
{
}
