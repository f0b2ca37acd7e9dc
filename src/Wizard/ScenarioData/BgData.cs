/*
 * Immutable holder for the three background sprite layers, back, front and filter, which are set
 * once by the constructor and only read afterwards.
 */
using UnityEngine;

namespace Wizard.ScenarioData
{
    public class BgData
    {
        public Sprite BackSprite   { get; private set; }
        public Sprite FrontSprite  { get; private set; }
        public Sprite FilterSprite { get; private set; }
        
        public BgData(Sprite backSprite, Sprite frontSprite, Sprite filterSprite)
        {
            BackSprite   = backSprite;
            FrontSprite  = frontSprite;
            FilterSprite = filterSprite;
        }
    }
}
