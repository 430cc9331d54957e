/*
 * Redeclares DebitConnectCore.lvItemData under this namespace without adding members.
 */
namespace TELVORIX
{
    public class lvItemData : DebitConnectCore.lvItemData
    {

    }
}
