/*
 * Lists five ways a discovery scope can be matched.
 */
namespace WFExtended.Framework.ServiceModel
{
    public enum DiscoveryScopeMatch
    {
        Prefix,
        Exact,
        Ldap,
        Uuid,
        None
    }
}
