namespace PersistenceData
{
    /// <summary>
    /// The best star count of one story level (the client's BattleSceneStar).
    /// </summary>
    public class SceneStar
    {
        public int sceneId;
        public int star;

        public SceneStar()
        {
        }

        public SceneStar(int sceneId, int star)
        {
            this.sceneId = sceneId;
            this.star = star;
        }
    }
}
