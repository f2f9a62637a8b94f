public enum Device_Type { gw = 1, ed = 0 };
