/*
 * Animator trigger names; a test expects an attack to record "Attack".
 */
namespace Assets.Scripts
{
    public static class PlayerControllerAnimations
    {
        public const string Attack = "Attack";
    }
}
