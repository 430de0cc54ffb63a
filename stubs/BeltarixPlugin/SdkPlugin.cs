// Stands in for the Beltarix SDK plugin (com.beltarix.dorleria.sdkplugin): src only imports the namespace (OverManagement), so it holds one empty type.
namespace com.beltarix.dorleria.sdkplugin { public static class SdkPlugin { } }
