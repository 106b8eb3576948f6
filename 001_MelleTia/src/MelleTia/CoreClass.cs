namespace biTsSCommonClasses
{
    /// <summary>
    /// Common calls that the windows share. The PC id is the one Helper builds (MAC addresses, board
    /// serial and processor id), the same that App.PC_ID holds.
    /// </summary>
    public static class CoreClass
    {
        public static string GetPCID()
        {
            return MelleTia.Helper.GetPCID();
        }
    }
}
