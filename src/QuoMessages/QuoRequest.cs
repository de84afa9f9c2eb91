/*
 * Encodes and decodes quote packets for the network layer. A request serialises to one type byte,
 * a four-byte subscription id and the body. The mapper parses each raw reply into a QuoResponse
 * with the same layout.
 */
using System;
using CalroVel.Net;
using PublicLib.Struct;

namespace QuoMessages
{
    /// <summary>
    /// 行情包：1 字节请求类型、4 字节订阅号、包体。请求和服务器的应答、推送同一格式。
    /// </summary>
    public class QuoRequest : INetRequestMessage
    {
        public RequstType Type;
        public int SubscribeId;
        public byte[] Body = new byte[0];

        public QuoRequest()
        {
        }

        public QuoRequest(RequstType type, int subscribeId, byte[] body)
        {
            Type = type;
            SubscribeId = subscribeId;
            Body = body;
        }

        public byte[] FormateValue
        {
            get
            {
                byte[] value = new byte[5 + Body.Length];
                value[0] = (byte)Type;
                // BitConverter uses the machine's byte order, little-endian on x86, so id 1 fills
                // bytes 1–4 as 01 00 00 00.
                BitConverter.GetBytes(SubscribeId).CopyTo(value, 1);
                Body.CopyTo(value, 5);
                return value;
            }
        }

        public void Parse(byte[] m)
        {
            Type = (RequstType)m[0];
            SubscribeId = BitConverter.ToInt32(m, 1);
            // Input must have at least five bytes, or ToInt32 or the negative array size throws;
            // exactly five gives an empty body.
            Body = new byte[m.Length - 5];
            Array.Copy(m, 5, Body, 0, Body.Length);
        }
    }

    /// <summary>
    /// 服务器对一个请求的应答
    /// </summary>
    public class QuoResponse : QuoRequest, INetResponseMessage
    {
    }

    public class QuoMessageMapper : IMessageMapper
    {
        public INetResponseMessage getResponseMessage(INetRequestMessage request, byte[] rspMsg)
        {
            QuoResponse response = new QuoResponse();
            response.Parse(rspMsg);
            return response;
        }
    }
}
