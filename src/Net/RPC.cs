/*
 * Request codes starting at 1001. The unnumbered members continue as 1002 to 1004.
 */
using UnityEngine;
namespace Net
{
    /// <summary>
    /// 可以根据项目规则重写步骤
    /// </summary>
    public enum RPC
    {
        RPCLevel = 1001,
        RPCLogin,
        RPCUpScore,
        RPCRanking,
    }
}
