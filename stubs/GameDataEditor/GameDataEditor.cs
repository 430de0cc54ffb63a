// Stands in for Game Data Editor: src only imports the namespace (MLTimer, MLTimerOriginal, OneShotTimerManager), so it holds one empty type.
namespace GameDataEditor { public static class GDEDataManager { } }
