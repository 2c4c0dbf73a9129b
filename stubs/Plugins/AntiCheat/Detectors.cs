// Stand-in for Anti-Cheat Toolkit's detectors: only the namespace, which src/ imports but does not use.
namespace CodeStage.AntiCheat.Detectors
{
	internal static class DetectorsPlaceholder { }
}
