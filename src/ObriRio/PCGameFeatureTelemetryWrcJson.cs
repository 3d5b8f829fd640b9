using System.Collections.Generic;

namespace ObriRio
{
    /// <summary>
    /// The rally game's telemetry Config.json as PCGameFeatureTelemetry reads and writes it:
    /// {"udp":{"packets":[{structure, packet, ip, port, frequencyHz, bEnabled}, ...]}}.
    /// </summary>
    public class Root
    {
        public Udp udp;
    }

    public class Udp
    {
        public List<Packet> packets = new List<Packet>();
    }

    public class Packet
    {
        public string structure;
        public string packet;
        public string ip;
        public int port;
        public int frequencyHz;
        public bool bEnabled;
    }
}
