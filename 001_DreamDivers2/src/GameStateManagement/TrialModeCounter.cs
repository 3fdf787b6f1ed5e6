/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace GameStateManagement
{
    class TrialModeCounter
    {
    }
}
