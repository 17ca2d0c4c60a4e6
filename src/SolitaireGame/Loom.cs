/*
 * Starts an action on the thread pool through Task.Run and returns without waiting for it; any
 * exception the action throws is logged with Debug.LogException instead of reaching the caller.
 */
using System;
using System.Threading.Tasks;

namespace SolitaireGame
{
    /// <summary>
    /// Runs work off the main thread.
    /// </summary>
    public static class Loom
    {
        public static void RunAsync(Action action)
        {
            Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            });
        }
    }
}
