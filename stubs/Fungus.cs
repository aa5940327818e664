// Stand-in for the Fungus dialogue add-on: a Flowchart's blocks are scene data, which is not
// written here, so a message starts no dialogue; the block that it would start is logged for the
// host, which plays the dialogue's part (the calls its blocks make back into the scripts).
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        /// <summary>Starts the blocks that listen for the message, which carry its name.</summary>
        public void SendFungusMessage(string messageName) => Engine.Write("block " + messageName);
    }
}
