// Stands in for Doozy UI: src only imports its namespaces (Doozy.Engine, .UI, .Nody), so each holds one empty type.
namespace Doozy.Engine { public static class GameEventMessage { } }
namespace Doozy.Engine.UI { public static class UIView { } }
namespace Doozy.Engine.Nody { public static class GraphController { } }
