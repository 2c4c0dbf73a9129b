// Stand-in for the NIFCLOUD mobile backend SDK (NCMB): only the namespace, which src/ imports but does not use.
namespace NCMB
{
    internal static class NamespacePlaceholder
    {
    }
}
