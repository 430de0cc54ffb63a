// Stands in for BestHTTP: src only imports its namespaces (BestHTTP, BestHTTP.JSON, BestHTTP.JSON.LitJson), so each holds one empty type.
namespace BestHTTP { public static class HTTPManager { } }
namespace BestHTTP.JSON { public static class Json { } }
namespace BestHTTP.JSON.LitJson { public static class JsonMapper { } }
