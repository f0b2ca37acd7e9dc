/*
 * Decides once whether battle effects run in simplified form, and keeps two lookup tables that map
 * buff text to SkillGainType and to CantAttackType. A coroutine waits for master data before the
 * device check, because the check matches the device model against the ZenvalorSimlpeEffectDic
 * entries. The decision is written to PlayerPrefsWrapper and read later by isShowSimpleEffect. The
 * buff tables live in the lazily created singleton until ClearBuffDictCache empties them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cute;
using Wizard;
using Wizard.Battle.UI;
namespace Zenvalor
{
    public class NtSimpleEffectMgr
    {
        private static NtSimpleEffectMgr m_inst;
        //判断技能打断类型
        private Dictionary<string, SkillGainType> mGainTypeDict = new Dictionary<string, SkillGainType>();
        //判断行为限制类型
        private Dictionary<string, CantAttackType> mCanAttackTypeDict = new Dictionary<string, CantAttackType>();
        
        private NtSimpleEffectMgr()
        {

        }

        public static NtSimpleEffectMgr GetInstance()
        {
            // Created on the first call and never replaced afterwards.
            if(m_inst == null)
            {
                m_inst = new NtSimpleEffectMgr();
            }

            return m_inst;
        }
        /// <summary>
        /// 判断机型，并设置简版战斗
        /// </summary>
        public void FirstCheckDevicePerformance()
        {
            // NT_SIMPLE_BATTLE_EFFECT is 0 until this runs. The code then stores 1 for a low-end
            // device and 3 otherwise, so the check only happens while the stored value is still 0.
            int tempValue = PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.NT_SIMPLE_BATTLE_EFFECT);
            //默认值是0那么第一次进入。如果是已经设置-1是手动关闭 1是已经打开
            if(tempValue == 0)
            {
                bool isLowLevel = isLowLevelMachine();

                //如果是低端机 设置简化战斗1
                if (isLowLevel)
                    tempValue = 1;
                else
                    tempValue = 3;

                PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.NT_SIMPLE_BATTLE_EFFECT, tempValue);

                // On a low-end device the scenario effect and the leader animation are also
                // switched off. This happens only once, guarded by NT_FIRST_SETTING_BASE.
                if (isLowLevel && !PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.NT_FIRST_SETTING_BASE))
                {
                    PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_SCENARIO_EFFECT, false);
                    PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.SHOW_LEADER_ANIMATION, false);

                    PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.NT_FIRST_SETTING_BASE, true);
                }
            }
        }

        public IEnumerator CorointeFirstCheckDevicePerformance()
        {
            //保证数据读取完成时进行操作
            while (Data.Master == null || Data.Master.ZenvalorSimlpeEffectDic == null)
            {
                yield return new WaitForSeconds(1.0f);
            }

            FirstCheckDevicePerformance();

            yield return null;
        }



        /// <summary>
        /// 添加技能打断类型
        /// </summary>
        public void AddSkillGainType(string buffText , SkillGainType gainType)
        {
            // Null or empty text is ignored, and a repeated text overwrites the earlier type.
            if(!string.IsNullOrEmpty(buffText))
                mGainTypeDict[buffText] = gainType;
        }

        /// <summary>
        /// 添加技能行为限制类型
        /// </summary>
        public void AddAttackType(string buffText, CantAttackType attackType)
        {
            if(!string.IsNullOrEmpty(buffText))
                mCanAttackTypeDict[buffText] = attackType;
        }


        /// <summary>
        /// 通过buffText判断打断类型
        /// </summary>
        public SkillGainType GetGainTypeByBuffText(string bufftext)
        {
            // Unknown text returns SkillGainType.Null. The text must not be null, because the
            // dictionary rejects a null key.
            if (mGainTypeDict.ContainsKey(bufftext))
            {
                return mGainTypeDict[bufftext];
            }
            return SkillGainType.Null;
        }

        /// <summary>
        /// 通过buffText判断行为限制类型
        /// </summary>
        public CantAttackType GetAttackType(string buffText)
        {
            // Unknown text returns CantAttackType.Null, and the same non-null rule applies.
            if (mCanAttackTypeDict.ContainsKey(buffText))
            {
                return mCanAttackTypeDict[buffText];
            }

            return CantAttackType.Null;
        }


        /// <summary>
        /// 清除buff字典
        /// </summary>
        public void ClearBuffDictCache()
        {
            mCanAttackTypeDict.Clear();
            mGainTypeDict.Clear();
        }

        //是否开始简单打斗模式
        public bool isShowSimpleEffect()
        {
            // Only the stored value 1 means simplified; 0, 3 or any other value mean full effects.
            return PlayerPrefsWrapper.GetValue(PlayerPrefsWrapper.NT_SIMPLE_BATTLE_EFFECT) == 1;
        }

        /// <summary>
        /// 对于熟知机型
        /// </summary>
        private bool CheckSpecifiedMachine()
        {
            string modelName = Cute.Toolbox.DeviceManager.GetModelName();

            bool isSpecifiedMachine = false;
            if (Data.Master != null && Data.Master.ZenvalorSimlpeEffectDic != null)
            {
                foreach(var x in Data.Master.ZenvalorSimlpeEffectDic)
                {
                    // Uses a substring match, so an entry named "AB1" matches the model name
                    // "XY-AB1-Z". Entries with an empty name are skipped, and the result is false
                    // when master data is not loaded.
                    if(!string.IsNullOrEmpty(x.Value.name) && modelName.Contains(x.Value.name))
                    {
                        isSpecifiedMachine = true;
                        break;
                    }
                }
            }
            return isSpecifiedMachine;
        }

        public bool isLowLevelMachine()
        {
            // With the shown NtSimpleEffectUtils the level is always Level_3, so the result comes
            // from the model list alone.
            NtSimpleEffectUtils.MemoryQualityLevel qualityLevel = NtSimpleEffectUtils.GetInstance().GetMemoryQualityLevel();
            bool isLowMemory = qualityLevel == NtSimpleEffectUtils.MemoryQualityLevel.Level_1;
            //如果是低内存 or 特定机型
            return isLowMemory || CheckSpecifiedMachine();
        }

    }
}
