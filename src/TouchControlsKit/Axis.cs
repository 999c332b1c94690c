/*
 * Serializable named touch-control axis storing a float value that is negated when inverse is set;
 * its name can't be set to empty.
 */
using UnityEngine;

namespace TouchControlsKit
{
	[System.Serializable]
	public sealed class Axis
	{
		#region Public

		public bool inverse, enabled = true;
		
		public Axis( string m_Name )
		{
			name = name == string.Empty ? m_Name : name;
		}
		
		public string Name
		{
			set
			{
				// Ignores empty and unchanged names, so a set name can never be cleared.
				if( name == value || value == string.Empty )
					return;		
				name = value;
			}
			
			get { return name; }
		}
		
		#endregion
		
		#region Internal

		internal float value { get; private set; }
		
		internal void SetValue( float m_value )
		{		
			value = inverse ? -m_value : m_value;
		}
		
		#endregion
		
		[SerializeField]
		private string name = string.Empty;
	}
}
