    /*
     * Each frame, reads the counts of items D_001 and D_008 from ItemActionGroupSystem and writes
     * them zero-padded against fixed totals: two digits out of 18 for tea and three out of 600 for
     * coins. Start logs both values once.
     */
    using TMPro;
    using UnityEngine;

    public class UI_TestDemoCoinAndTeaScript : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI teaUI, coinUI;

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
            int teaCount = Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_001");
            string teaText = "";
            // Example: 7 becomes "07/18", while 12 stays "12/18".
            if (teaCount < 10)
            {
                teaText = $"0{teaCount}";

            }
            else
            {
                teaText = $"{teaCount}";
            }
            teaUI.text = $"{teaText}/18";
        }

        void ShowCoin()
        {
            int coinCount = Singleton<ItemActionGroupSystem>.Instance.SelectDataForIDGetValue("D_008");
            string coinText = "";
            // Example: 5 becomes "005/600", 42 becomes "042/600" and 250 stays "250/600".
            if (coinCount < 100 && coinCount >= 10)
            {
                coinText = $"0{coinCount}";

            }
            else if (coinCount < 10)
            {
                coinText = $"00{coinCount}";

            }
            else
            {
                coinText = $"{coinCount}";
            }
            coinUI.text = $"{coinText}/600";
        }
    }
