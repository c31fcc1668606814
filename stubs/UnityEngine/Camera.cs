// Stand-in for Unity's Camera: a plain perspective (pinhole) projection from the camera's transform onto its part
// (rect) of the screen (Screen.width x Screen.height) or of its target texture; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> enabledCameras = new List<Camera>();

        public float depth;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        public float fieldOfView = 60f;
        const float nearClipPlane = 0.3f;

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera tagged = enabledCameras.Find(c => c.CompareTag("MainCamera"));
                return tagged != null ? tagged : enabledCameras.Count > 0 ? enabledCameras[0] : null;
            }
        }

        void OnEnable() { enabledCameras.Add(this); }

        void OnDisable() { enabledCameras.Remove(this); }

        // The pixel area the camera draws to: its rect of the target texture, or of the screen.
        Rect PixelRect()
        {
            float w = targetTexture != null ? targetTexture.width : Screen.width;
            float h = targetTexture != null ? targetTexture.height : Screen.height;
            return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
        }

        // Half the view's height and width at distance 1 in front of the camera.
        Vector2 HalfView()
        {
            Rect p = PixelRect();
            float tan = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector2(tan * p.width / p.height, tan);
        }

        // x, y from 0 to 1 across the camera's view; z = distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfView();
            return new Vector3(0.5f + local.x / (local.z * half.x) / 2f, 0.5f + local.y / (local.z * half.y) / 2f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = PixelRect();
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        // The point at distance position.z in front of the camera under that screen pixel.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = PixelRect();
            Vector2 half = HalfView();
            float vx = (position.x - p.x) / p.width, vy = (position.y - p.y) / p.height;
            Vector3 local = new Vector3((vx * 2f - 1f) * half.x * position.z, (vy * 2f - 1f) * half.y * position.z, position.z);
            return transform.position + transform.rotation * local;
        }

        // From the near plane under that screen pixel, away from the camera.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }
}
