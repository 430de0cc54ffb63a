// Stands in for VoxelBusters Native Plugins: src only imports the namespace (Match), so it holds one empty type.
namespace VoxelBusters.NativePlugins { public static class NPBinding { } }
