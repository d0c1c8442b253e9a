/*
 * Scenario kinds: Normal is 0 and Single is 1.
 */
namespace Game.Scenario
{
    public enum ScenarioType : int
    {
        Normal = 0,
        Single,
    }
}
