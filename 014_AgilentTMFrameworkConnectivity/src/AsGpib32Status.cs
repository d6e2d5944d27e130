namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Saved states of the gpib-32 library, as stored in IoRegistry.Gpib32Status and read back by
    /// IocUtility.GetSavedGpib32Status: 1 our file with no saved original, 2 the other vendor's file,
    /// 4 our file with the other vendor's original saved beside it, 5 no file. Passed to
    /// IocUtility.RenameGpib32Dll, 1 enables our 488 library and any other value disables it.
    /// </summary>
    public enum AsGpib32Status
    {
        AgilentInactive = 1,
        MnWinTallalorActive = 2,
        MnWinTallalorInactive = 4,
        AgilentActive = 5
    }
}
