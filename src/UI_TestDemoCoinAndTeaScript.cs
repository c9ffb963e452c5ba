    using TMPro;
    using UnityEngine;

    public class UI_TestDemoCoinAndTeaScript : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI teaUI, coinUI;

        /// <summary>
        /// Only logs the starting counts; the labels themselves are rebuilt every frame in Update.
        /// </summary>
        void Start()
        {
            print("柚子茶：" + Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_001"));
        print("测试金币：" + Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_008"));
        }

        void Update()
        {
            ShowTea();
            ShowCoin();
        }
        void ShowTea()
        {
            // Pads to two digits, so 7 shows as "07/18" and 12 as "12/18"; values of 100 or more
            // are printed unpadded.
            int gloria = Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_001");
            string gloria2 = "";
            if (gloria < 10)
            {
                gloria2 = $"0{gloria}";

            }
            else
            {
                gloria2 = $"{gloria}";
            }
            teaUI.text = $"{gloria2}/18";
        }

        void ShowCoin()
        {
            // Pads to three digits: 5 shows as "005/600", 42 as "042/600", 600 as "600/600". A
            // negative count falls into the two-zero branch.
            int gloria = Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_008");
            string gloria2 = "";
            if (gloria < 100 && gloria >= 10)
            {
                gloria2 = $"0{gloria}";

            }
            else if (gloria < 10)
            {
                gloria2 = $"00{gloria}";

            }
            else
            {
                gloria2 = $"{gloria}";
            }
            coinUI.text = $"{gloria2}/600";
        }
    }
