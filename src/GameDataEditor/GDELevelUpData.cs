/*
 * Reads the ten stat bonuses of one level-up item from its schema dictionary by field name and
 * exposes them as read-only properties. Unlike the mission and item data, it has no saved player
 * state, so only a new LoadFromDict changes these values.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;

    /// <summary>
    /// What one upgrade level (e.g. "carbody1_moto2", holding the total of levels 1 and 2) or one
    /// scene (e.g. "carbody1_scene2") adds to a car's stats.
    /// </summary>
    [System.Serializable]
    public class GDELevelUpData : IGDEData
    {
        /// <summary>
        /// Each field matches the dictionary entry of the same name, which LoadFromDict reads into
        /// it.
        /// </summary>
        private float _carSpeed;
        private float _wheelFriction;
        private float _rotatePower;
        private float _motoMaxForce;
        private float _addBoostSpeed;
        private float _bigBoostTime;
        private float _smallBoostTime;
        private float _bigBoostSpeed;
        private float _smallBoostSpeed;
        private float _luck;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // Each read goes straight into its backing field; the dictionary entry names have to
            // match these strings exactly.
            dict.TryGetFloat("carSpeed", out _carSpeed);
            dict.TryGetFloat("wheelFriction", out _wheelFriction);
            dict.TryGetFloat("rotatePower", out _rotatePower);
            dict.TryGetFloat("motoMaxForce", out _motoMaxForce);
            dict.TryGetFloat("addBoostSpeed", out _addBoostSpeed);
            dict.TryGetFloat("bigBoostTime", out _bigBoostTime);
            dict.TryGetFloat("smallBoostTime", out _smallBoostTime);
            dict.TryGetFloat("bigBoostSpeed", out _bigBoostSpeed);
            dict.TryGetFloat("smallBoostSpeed", out _smallBoostSpeed);
            dict.TryGetFloat("luck", out _luck);
        }

        /// <summary>
        /// These have getters only, so the values a car reads are always the ones last loaded from
        /// the schema.
        /// </summary>
        public float carSpeed { get { return _carSpeed; } }
        public float wheelFriction { get { return _wheelFriction; } }
        public float rotatePower { get { return _rotatePower; } }
        public float motoMaxForce { get { return _motoMaxForce; } }
        public float addBoostSpeed { get { return _addBoostSpeed; } }
        public float bigBoostTime { get { return _bigBoostTime; } }
        public float smallBoostTime { get { return _smallBoostTime; } }
        public float bigBoostSpeed { get { return _bigBoostSpeed; } }
        public float smallBoostSpeed { get { return _smallBoostSpeed; } }
        public float luck { get { return _luck; } }
    }
}
