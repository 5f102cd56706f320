/*
 * Identifier strings for the player select screen's sign-in, continue and back controls.
 */
namespace LittleRacers.Sections
{
    static class PlayerSelectElements
    {
        public const string SignInButton = "SIGN_IN";
        public const string ContinueButton = "CONTINUE";
        public const string BackButton = "BACK";
    }
}
