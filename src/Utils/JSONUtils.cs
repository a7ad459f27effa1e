/*
 * Decodes JSON via MiniJSON and searches the resulting Hashtable/ArrayList tree depth-first for a
 * string property.
 */
using UnityEngine;
using System.Collections;

namespace Utils
{
	public class JSONUtils {
		public JSONUtils ()
		{
		}
		
		public object DecodeJsonString(string jsonString)
		{
			return MiniJSON.jsonDecode(jsonString);
		}
		
		public string getFirstProperty(object jsonObject, string propertyKey){
			if(jsonObject is Hashtable){
				Hashtable hashTable = jsonObject as Hashtable;
				// A key at this level wins before descending; a non-string value there yields null
				// without further search. Sibling order follows Hashtable's unordered Values.
				if(hashTable.ContainsKey(propertyKey))
					return hashTable[propertyKey] as string;
				foreach(var value in hashTable.Values){
					string result = getFirstProperty(value, propertyKey);
					if(result != null) return result;
				}
			} else if(jsonObject is ArrayList){
				ArrayList arrayList = jsonObject as ArrayList;		
				foreach(var element in arrayList){
					string result = getFirstProperty(element, propertyKey);
					if(result != null) return result;
				}
			}
			return null;
		}
	}
			
}
