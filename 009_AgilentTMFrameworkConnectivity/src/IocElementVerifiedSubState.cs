/*
 * Ten verified sub-states, numbered 0 to 9 implicitly, so inserting or reordering members changes
 * every later value.
 */
namespace Agilent.TMFramework.Connectivity
{
    public enum IocElementVerifiedSubState
    {
        FullyVerified,
        ListenerCheckOnly, 
        IdnCheckOnly,
        NoCheckAllowed,
        PlugAndPlayVerified,
        RegistryInfoOnly,
        InfoFileVerified,
        WebPageVerified,
        MacAddressVerified,
        NoSubState 
	}
}
