// Stand-in for the SSAOPro image effect: keeps its Bias; nothing is rendered.
using UnityEngine;

public class SSAOPro : MonoBehaviour
{
    public float Bias;
}
