using UnityEngine;

namespace Wizard.ScenarioData
{
    /// <summary>A shown character: its group and its art object, put in front of or behind the others of its group.</summary>
    public class CharaData
    {
        public int        Group  { get; private set; }
        public GameObject Object { get; private set; }
        public ScenarioFormat.CHARA_LAYER Layer { get; private set; }

        public CharaData(int group, GameObject obj)
        {
            Group  = group;
            Object = obj;
        }

        public void SetLayer(ScenarioFormat.CHARA_LAYER layer)
        {
            Layer = layer;
        }
    }
}
