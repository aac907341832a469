using System;
using System.Reflection;

namespace ORKFramework
{
	/// <summary>
	/// The kinds of data the editor offers in its popups.
	/// </summary>
	public enum ORKDataType { StatusValue, GUIBox, PortraitType, ConsoleType, Language }

	public enum DialogueType { Message, Choice, AutoClose }

	/// <summary>
	/// Whether all requirements or only one of them must be met.
	/// </summary>
	public enum Needed { All, One }

	/// <summary>
	/// Base class of the data classes set up in the editor.
	/// </summary>
	public abstract class BaseData
	{
		/// <summary>
		/// Creates each public field marked for auto init that is still null (an array field
		/// gets an empty array), as the editor does.
		/// </summary>
		protected BaseData()
		{
			foreach (FieldInfo field in this.GetType().GetFields())
			{
				ORKEditorLayout layout = (ORKEditorLayout)Attribute.GetCustomAttribute(field, typeof(ORKEditorLayout));
				if (layout != null && layout.autoInit && field.GetValue(this) == null)
				{
					field.SetValue(this, field.FieldType.IsArray ?
						Array.CreateInstance(field.FieldType.GetElementType(), 0) :
						Activator.CreateInstance(field.FieldType));
				}
			}
		}
	}

	/// <summary>
	/// Editor display settings of a field; the editor that reads them is not part of the runtime.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ORKEditorInfo : Attribute
	{
		public ORKDataType dataType;
		public bool separator;
		public string labelText;
		public bool isEnumToolbar;
		public int toolbarWidth;
		public bool isTabPopup;
		public int tabPopupID;
		public bool expandWidth;
		public bool hide;
		public bool isTextArea;
		public int textAreaType;

		public ORKEditorInfo()
		{
		}

		public ORKEditorInfo(ORKDataType dataType)
		{
			this.dataType = dataType;
		}
	}

	/// <summary>
	/// The name, help text and reference the editor shows for a field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ORKEditorHelp : Attribute
	{
		public string name;
		public string info;
		public string reference;

		public ORKEditorHelp(string name, string info, string reference)
		{
			this.name = name;
			this.info = info;
			this.reference = reference;
		}
	}

	/// <summary>
	/// Editor settings of an array field: its add and remove buttons and foldouts.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ORKEditorArray : Attribute
	{
		public bool noAdd;
		public string addText;
		public string addInfo;
		public string addReference;
		public string removeText;
		public string removeInfo;
		public string removeReference;
		public bool isCopy;
		public bool isMove;
		public bool foldout;
		public string[] foldoutText;
		public bool languageFoldout;
		public ORKDataType dataType;
		public ORKDataType removeType;
		public string removeCheckField;

		public ORKEditorArray()
		{
		}

		public ORKEditorArray(bool noAdd, string addText, string addInfo, string addReference,
			string removeText, string removeInfo, string removeReference)
		{
			this.noAdd = noAdd;
			this.addText = addText;
			this.addInfo = addInfo;
			this.addReference = addReference;
			this.removeText = removeText;
			this.removeInfo = removeInfo;
			this.removeReference = removeReference;
		}
	}

	/// <summary>
	/// Editor layout of a field: shown only while another field has a value, groups, defaults
	/// and auto init (see <see cref="BaseData"/>).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ORKEditorLayout : Attribute
	{
		public string field;
		public object value;
		public bool endCheckGroup;
		public int endGroups;
		public bool setDefault;
		public object defaultValue;
		public bool autoInit;

		public ORKEditorLayout()
		{
		}

		public ORKEditorLayout(string field, object value)
		{
			this.field = field;
			this.value = value;
		}
	}

	/// <summary>
	/// A limit the editor keeps a number field within.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ORKEditorLimit : Attribute
	{
		public float limit;
		public bool isMax;

		public ORKEditorLimit(float limit, bool isMax)
		{
			this.limit = limit;
			this.isMax = isMax;
		}
	}
}
