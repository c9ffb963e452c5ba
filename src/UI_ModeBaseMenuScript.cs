/*
 * Shared base state for mode menus: an icon transform, first and second menu numbers, the active
 * page number and selection flags set in the Inspector, plus a map from positions to IconPosition
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_ModeBaseMenuScript : MonoBehaviour {
		
		[SerializeField]
		protected RectTransform _iconObj;
		protected IconPosition objectIcon;
		[SerializeField]
		protected int firstMenuNumber;
		[SerializeField]
		protected int secondMenuNumber;
		[SerializeField]
		protected int activePageMenuNumber;
		[SerializeField]
		protected bool firstMenuSelect;
		[SerializeField]
		protected bool secondMenuSelect;
		
		/// <summary>
		/// Read-only outside the class; the flag is written by subclasses or the Inspector.
		/// </summary>
		public bool FirstMenuSelect
		{
			get => this.firstMenuSelect;
		}

		protected Dictionary<Vector3, IconPosition> iconPosition = new Dictionary<Vector3, IconPosition>();
		
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
			
		}
	}
