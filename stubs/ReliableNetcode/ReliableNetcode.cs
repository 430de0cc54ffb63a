// Stands in for ReliableNetcode: src only imports the namespace, so it holds one empty type.
namespace ReliableNetcode { public static class ReliableEndpoint { } }
