// Stand-in for Unity's Animator and AnimatorStateInfo: state hashes (CRC-32 as Unity's) and the state cross-faded to on each layer.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
	}

	public class Animator : Behaviour
	{
		// Layer index to the hash of the state last cross-faded to on it.
		Dictionary<int, int> layerStates = new Dictionary<int, int>();

		// Layer -1 means the first layer that has the state; with no controller to ask, that is the base layer.
		public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
		{
			layerStates[layer < 0 ? 0 : layer] = stateHashName;
		}

		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}
	}
}
