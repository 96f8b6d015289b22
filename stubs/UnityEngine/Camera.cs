// Stand-in for the UnityEngine engine API (Camera): keeps its settings, renders nothing; ScreenPointToRay by pin-hole projection.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1 }

    public enum DepthTextureMode { None = 0, DepthNormals = 2 }

    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public DepthTextureMode depthTextureMode;
        public float[] layerCullDistances = new float[32];

        // Unity 4's old name for farClipPlane.
        public float far { get { return farClipPlane; } set { farClipPlane = value; } }

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        // Ray from the near plane through a pixel (origin bottom-left), vertical field of view, screen aspect.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float w = Screen.width, h = Screen.height;
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((2f * position.x / w - 1f) * tanHalf * (w / h), (2f * position.y / h - 1f) * tanHalf, 1f);
            Quaternion r = transform.rotation;
            return new Ray(transform.position + r * (local * nearClipPlane), r * local);
        }

        // The pixel a world point projects to (the inverse of ScreenPointToRay); z is its depth.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float w = Screen.width, h = Screen.height;
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / local.z / (tanHalf * (w / h)) + 1f) * w * 0.5f, (local.y / local.z / tanHalf + 1f) * h * 0.5f, local.z);
        }

        public bool RenderToCubemap(RenderTexture rt, int faceMask) { return true; }
    }
}
