// Stands in for PathologicalGames' PoolManager: the scene's spawn pools by name.
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }
}
