// Stands in for the ProgressBar asset: src only imports the namespace, so it holds one empty type.
namespace ProgressBar { public static class ProgressBarBehaviour { } }
