/*
 * Keeps named effect objects under one root so they can be switched on and off by file name. Call
 * Init before registering: it destroys whatever sits under the root and empties the name table.
 * RegisterEffects attaches each effect inactive, and Show and Hide then activate or deactivate one
 * effect by its name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Wizard.ScenarioItemWindow
{
    public class EffectManager : MonoBehaviour
    {
        [SerializeField]
        Transform _effectRoot;

        Dictionary<string, GameObject> _effectTable = new Dictionary<string, GameObject>();

        public void Init()
        {
            // This destroys the child objects themselves, so any effect registered earlier is gone
            // after Init.
            NGUITools.DestroyChildren(_effectRoot);

            _effectTable.Clear();
        }

        public void RegisterEffects(List<string> fileNames, List<GameObject> effects)
        {
            foreach (GameObject effect in effects)
            {
                var effectRoot = effect.transform;

                effectRoot.parent        = _effectRoot;
                effectRoot.localPosition = Vector3.zero;
                effectRoot.localRotation = Quaternion.identity;
                effectRoot.localScale    = Vector3.one;

                // The effect takes this object's layer so that the same UI camera renders it.
                UIManager.GetInstance().SetLayerRecursive(effectRoot, gameObject.layer);

                effect.SetActive(false);
            }

            // Names are paired with effects by index, so the two lists have to line up. A name
            // that is already registered makes Dictionary.Add throw.
            for (int i = 0; i < fileNames.Count; i++)
            {
                _effectTable.Add(fileNames[i], effects[i]);
            }
        }

        public void Show(string fileName)
        {
            // A name that was never registered throws KeyNotFoundException here.
            _effectTable[fileName].SetActive(true);
        }

        public void Hide(string fileName)
        {
            _effectTable[fileName].SetActive(false);
        }
    }
}
