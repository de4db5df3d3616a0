/*
 * Builds a TCP client preset with the upper packer, the default cryptor and the length-framing
 * lower packer.
 */
using NetComm;

namespace Utilities
{
    //默认 TCP 客户端: 上层打包、默认加密、下层分帧
    public class CTcpClient : CTcpBaseClient
    {
        public CTcpClient()
        {
            SetUpperPacker(new CTcpUpperPacker());
            SetCryptor(new CTcpDefCryptor());
            SetLowerPacker(new CTcpLowerPacker());
        }
    }
}
