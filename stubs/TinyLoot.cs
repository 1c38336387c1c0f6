// Stand-in for TinyLoot, a rewards service: keeps whether a mission runs.
namespace TinyLootSDK.Library {
    public class TinyLoot {
        public static TinyLoot Instance { get; } = new TinyLoot();
        public bool missionRunning;

        public void StartMission() {
            missionRunning = true;
        }

        public void StopMission() {
            missionRunning = false;
        }
    }
}
