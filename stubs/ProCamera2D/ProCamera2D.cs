// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera component with its follow
// smoothness and targets, the numeric boundaries it holds, and trigger boundaries that hand their
// values to the numeric boundaries when the camera targets' mid point enters their area (a
// rectangle centred on the trigger, its size the trigger's world scale). The camera itself follows
// nothing: nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [Serializable]
    public class CameraTarget
    {
        public Transform TargetTransform;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        public float HorizontalFollowSmoothness = 0.15f;

        public float VerticalFollowSmoothness = 0.15f;

        public CameraTarget AddCameraTarget(Transform targetTransform)
        {
            var target = new CameraTarget { TargetTransform = targetTransform };
            CameraTargets.Add(target);
            return target;
        }

        /// <summary>The mean position of the live targets, or null when there is none.</summary>
        internal Vector2? TargetsMidPoint()
        {
            Vector2 sum = Vector2.zero;
            int count = 0;
            foreach (CameraTarget target in CameraTargets)
            {
                if (target?.TargetTransform != null)
                {
                    sum += (Vector2)target.TargetTransform.position;
                    count++;
                }
            }
            return count == 0 ? (Vector2?)null : sum / count;
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public float TopBoundary = 10f;

        public float BottomBoundary = -10f;

        public float LeftBoundary = -10f;

        public float RightBoundary = 10f;
    }

    public class ProCamera2DTriggerBoundaries : MonoBehaviour
    {
        public ProCamera2D ProCamera2D;

        public float TopBoundary = 10f;

        public float BottomBoundary = -10f;

        public float LeftBoundary = -10f;

        public float RightBoundary = 10f;

        [NonSerialized]
        private bool inside;

        private void OnEnable() => inside = false;

        private void Update()
        {
            if (ProCamera2D == null)
            {
                ProCamera2D = FindObjectOfType<ProCamera2D>();
            }
            Vector2? point = ProCamera2D == null ? null : ProCamera2D.TargetsMidPoint();
            bool nowInside = point.HasValue && Contains(point.Value);
            if (nowInside && !inside)
            {
                SetBoundaries();
            }
            inside = nowInside;
        }

        private bool Contains(Vector2 point)
        {
            Vector3 size = transform.lossyScale;
            Vector3 centre = transform.position;
            return Math.Abs(point.x - centre.x) <= Math.Abs(size.x) / 2f && Math.Abs(point.y - centre.y) <= Math.Abs(size.y) / 2f;
        }

        /// <summary>Copies these boundaries to the camera's numeric boundaries.</summary>
        public void SetBoundaries()
        {
            ProCamera2DNumericBoundaries numeric = ProCamera2D == null ? null : ProCamera2D.GetComponent<ProCamera2DNumericBoundaries>();
            if (numeric == null)
            {
                return;
            }
            numeric.TopBoundary = TopBoundary;
            numeric.BottomBoundary = BottomBoundary;
            numeric.LeftBoundary = LeftBoundary;
            numeric.RightBoundary = RightBoundary;
        }
    }
}
