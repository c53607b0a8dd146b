/*
 * Runs the game with PhoneHost added, which feeds it mouse touches, the Back key and focus
 * changes.
 */
using Microsoft.Phone.Shell;

namespace KillCockroach
{
    static class Program
    {
        static void Main()
        {
            using (Game1 game = new Game1())
            {
                game.Components.Add(new PhoneHost(game));
                game.Run();
            }
        }
    }
}
