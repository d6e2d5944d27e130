/*
 * Eight button actions, numbered 0 to 7 implicitly. The first is general VISA configuration, and
 * each of the others names a specific how-to or explanation topic.
 */
namespace Agilent.TMFramework.Connectivity
{
    public enum VisaOpenButtonActions
    {
        GeneralVisaConfiguration,
        HowToEnablePassport,
        HowToDisablePassport,
        WhyNotVisibleInViFindRsrc,
        WhyDoesTheVisaNameChange,
        GeneralInformationAboutHiddenInterfaces,
        WhatIsAnUnreachableDevice,
        NonNIVisaConflicts
    }
}
