// Stand-in for the Ookii.Dialogs library: the scripts import its namespace and call nothing in it.
namespace Ookii.Dialogs
{
    internal static class Unused { }
}
