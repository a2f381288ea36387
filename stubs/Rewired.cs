// Plain stand-in for the Rewired input plug-in: players by id, whose buttons and axes the host sets
// before each frame.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly Players players = new();
    }

    public class Players
    {
        readonly Dictionary<int, Player> byId = new();

        public Player GetPlayer(int playerId) =>
            byId.TryGetValue(playerId, out Player player) ? player : byId[playerId] = new Player();
    }

    public class Player
    {
        HashSet<string> held = new(), heldBefore = new();
        Dictionary<string, float> axes = new();

        /// <summary>Stand-in only: what the player holds this frame; the host calls it before every frame.</summary>
        public void SetInput(IEnumerable<string> buttons, IDictionary<string, float> axisValues)
        {
            heldBefore = held;
            held = new HashSet<string>(buttons);
            axes = new Dictionary<string, float>(axisValues);
        }

        public bool GetButton(string actionName) => held.Contains(actionName);
        public bool GetButtonDown(string actionName) => held.Contains(actionName) && !heldBefore.Contains(actionName);
        public bool GetButtonUp(string actionName) => !held.Contains(actionName) && heldBefore.Contains(actionName);
        public float GetAxis(string actionName) => axes.GetValueOrDefault(actionName);
        public bool GetAnyButton() => held.Count > 0;
    }
}
