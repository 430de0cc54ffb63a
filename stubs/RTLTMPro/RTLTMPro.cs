// Stands in for RTLTMPro: src only imports the namespace, so it holds one empty type.
namespace RTLTMPro { public static class RTLTextMeshPro { } }
