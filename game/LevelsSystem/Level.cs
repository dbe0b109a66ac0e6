/*
 * Scene component holding a level's scoring settings and display name, both set in the inspector
 * and read-only from code.
 */
using UnityEngine;

namespace LevelsSystem
{
    public sealed class Level : MonoBehaviour
    {
        [SerializeField] LevelSettings _settings = new LevelSettings();
        [SerializeField] string _name = string.Empty;

        public LevelSettings settings {get { return _settings; } }

        public string levelName {get { return _name; } }
    }
}
