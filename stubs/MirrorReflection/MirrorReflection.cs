// Stand-in for the MirrorReflection rendering script (planar reflection of the alley floor).
// A stand-in, not the original: plain, it renders nothing; it only holds the texture size it would use.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
	public int m_TextureSize = 256;
}
