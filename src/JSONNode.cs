using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;

public abstract class JSONNode
{
	/// <summary>
	/// Fills public fields whose names match keys of a decoded JSON object; anything that is not a
	/// Dictionary&lt;string, object&gt; is ignored and leaves fields unchanged.
	/// </summary>
	public void Initialize(object obj)
	{
		var dictionary = obj as Dictionary<string, object>;
		if (dictionary != null)
		{
			// Iterate over fields of this object using reflection.
			var fields = this.GetType().GetFields();
			
			foreach (var field in fields)
			{
				object jsonObject;
				if (dictionary.TryGetValue(field.Name, out jsonObject))
				{
					// Get proper object value from JSON, adjusting it for the type the field expects.
					var fieldValue = GetFieldValue(field, jsonObject);
					// A null result leaves the field at its current value, so absent or unmatched
					// data keeps defaults.
					if (fieldValue != null)
					{
						field.SetValue(this, fieldValue);
					}
				}
			}
		}
	}
	
	// Adjusts a given JSON object to match the type of the field pointed to in a JSONNode object.
	// Not extremely safe, but I chose not to re-write the entire JSON library either.
	private object GetFieldValue(System.Reflection.FieldInfo field, object jsonObject)
	{
		var fieldType = field.FieldType;
		// Only array fields work here: the instance is built with a length argument and
		// GetElementType is used, and each element must be a JSONNode type.
		if (typeof(IList).IsAssignableFrom(fieldType))
		{
			// Handle lists of JSON nodes.
			var list = jsonObject as List<object>;
			if (list != null)
			{
				var elementType = fieldType.GetElementType();
				var newFieldObject = (IList)Activator.CreateInstance(fieldType, new object[] { list.Count });
				for (var i = 0; i < list.Count; ++i)
				{
					newFieldObject[i] = CreateJSONNode(elementType, list[i]);
				}
				return newFieldObject;
			}
		}
		else if (typeof(JSONNode).IsAssignableFrom(fieldType))
		{
			// Handle individual JSON nodes.
			return CreateJSONNode(fieldType, jsonObject);
		}
		else
		{
			// Try to simple convert the types.
			return Convert.ChangeType(jsonObject, fieldType);
		}
		
		return null;
	}
	
	private JSONNode CreateJSONNode(Type type, object jsonObject)
	{
		var node = Activator.CreateInstance(type) as JSONNode;
		node.Initialize(jsonObject);
		return node;
	}
	
	/// <summary>
	/// Writes fields without enclosing braces; the caller supplies them, so output of ToJSONString
	/// is a brace-less body.
	/// </summary>
	private void PopulateJSONString(StringBuilder s, int indentLevel)
	{
		var type = this.GetType();
		var fields = type.GetFields();
		for(var i = 0; i < fields.Length; ++i)
		{
			var field = fields[i];
			
			AppendIndentedString(s, "\"" + field.Name + "\":", indentLevel);
			var fieldType = field.FieldType;
			var fieldValue = field.GetValue(this);
			
			if (typeof(IList).IsAssignableFrom(fieldType))
			{
				s.Append("[\n");
				var fieldAsList = fieldValue as IList;
				if(fieldAsList != null)
				{
					foreach(var element in fieldAsList)
					{
						var elementAsJSON = element as JSONNode;
						AppendIndentedString(s, "{\n", indentLevel+1);
						if(elementAsJSON != null)
						{
							elementAsJSON.PopulateJSONString(s, indentLevel+2);
						}
						AppendIndentedString(s, "}", indentLevel+1);
						
						// Compares by reference against the last element, so a repeated last
						// element would drop commas earlier in the list.
						if(element != fieldAsList[fieldAsList.Count-1])
						{
							s.Append(",");
						}
						s.Append("\n");
					}
				}
				AppendIndentedString(s, "]", indentLevel);
			}
			else if (typeof(JSONNode).IsAssignableFrom(fieldType))
			{
				s.Append("{\n");
				var fieldValueAsJson = fieldValue as JSONNode;
				if(fieldValueAsJson != null)
				{
					fieldValueAsJson.PopulateJSONString(s, indentLevel+1);
				}
				AppendIndentedString(s, "}", indentLevel);
			}
			else if (fieldValue != null)
			{
				if(fieldValue is string)
				{
					// Quoted and escaped, so quotes, backslashes and newlines read back.
					s.Append(System.Text.Json.JsonSerializer.Serialize((string)fieldValue));
				}
				else
				{
					s.Append(fieldValue is bool ? fieldValue.ToString().ToLower() : fieldValue.ToString());
				}
			}
			else
			{
				s.Append("null");
			}
			
			if(field != fields[fields.Length-1])
			{
				s.Append(",");
			}
			s.Append("\n");
		}
	}
	
	public string ToJSONString(int indentLevel = 0)
	{
		var builder = new StringBuilder();
		PopulateJSONString(builder, indentLevel);
		return builder.ToString();
	}
	
	private void AppendIndentedString(StringBuilder sb, string s, int indentLevel)
	{
		var indentSpaces = "    ";
		
		for(var i = 0; i < indentLevel; ++i)
		{
			sb.Append(indentSpaces);
		}
		
		sb.Append(s);
	}
}
