namespace CalroVel.Engine.GoldTrade.View.NTDialog {
    public partial class ConfigDialog {
        public delegate void UpdateConfigHandle();

        public delegate void UpdatePriceHandle();

        public delegate void UpdateInternationalHandle();

        public delegate void UpdateExchangeHandle();

        public delegate void UpdateUIHandle();

        /// <summary>
        /// 打开时显示的配置页
        /// </summary>
        public ConfigType ShowType {
            get { return DefaultShowConfigType; }
            set { DefaultShowConfigType = value; }
        }

        public ConfigDialog(ConfigType type) : this() {
            ShowType = type;
        }
    }
}
