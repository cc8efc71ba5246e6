/*
 * Keeps option switches in PlayerPrefs and stamps the first-run time under LCDate. Awake sets the
 * static Instance and writes the stamp only when the key is absent, so later runs keep the first
 * value. The stamp uses the invariant form yyyy-MM-dd HH:mm:ss. The option methods are static and
 * need no instance.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Lorvetix
{
    // 옵션 저장 (PlayerPrefs) 및 최초 실행일(LCDate) 기록
    public class SaveData : MonoBehaviour
    {
        public static SaveData Instance;

        public bool bInit = false;

        private const string KEY_LCDATE = "LCDate";
        private const string KEY_OPTION = "Option_";

        private void Awake()
        {
            Instance = this;

            // 최초 실행 시 체험판 시작일 기록 (LicenseMgr.InitData 에서 DateTime.Parse)
            if (!PlayerPrefs.HasKey(KEY_LCDATE))
            {
                PlayerPrefs.SetString(KEY_LCDATE, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                PlayerPrefs.Save();
            }

            bInit = true;
        }

        public static bool GetOption(Setting setting)
        {
            // A key that was never saved reads 0, so false; keys look like Option_BGM.
            return PlayerPrefs.GetInt(KEY_OPTION + setting.ToString(), 0) == 1;
        }

        public static void SaveOption(Setting setting, bool value)
        {
            PlayerPrefs.SetInt(KEY_OPTION + setting.ToString(), value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
