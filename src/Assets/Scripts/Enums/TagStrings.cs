/*
 * Tag names that Arena gives to UI text and the game state object for lookup by tag.
 */
namespace Assets.Scripts.Enums
{
    public static class TagStrings
    {
        public const string WinningUIDisplay = "WinningUIDisplay";
        public const string WinningDamageRankingUIDisplay = "WinningDamageRankingUIDisplay";
        public const string GameStateController = "GameStateController";
    }
}
