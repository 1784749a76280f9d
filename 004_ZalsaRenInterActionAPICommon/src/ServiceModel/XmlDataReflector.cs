using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace ZalsaRen.InterAction.API.Common.ServiceModel
{
	// *******************************************************************************************
	// CLASS: XmlDataReflector                                                                  **
	// *******************************************************************************************
	/// <summary>
	/// Instances of this class are used for serialization and deserialization of Data Entity 
	/// projection objects to and from an XpathDocument.
	/// </summary>
	/// <remarks>
	/// This class uses reflection to determine how objects must be serialized and deserialized.
	/// 
	/// This class only serializes and deserialized simple properties and struct members, and
	/// it uses a non-intrusive serialization mechanism, which means that the source code
	/// of the object to serialized must not be changed. This also means that the specific details
	/// of the XML representation are not configurable in any way, as opposed to the XmlSerializer
	/// class in .NET.
	/// </remarks>
	public class XmlDataReflector
	{
		#region Private Types

		// *******************************************************************************************
		// INTERFACE: IAlgorithmGroup                                                               **
		// *******************************************************************************************
		/// <summary>
		/// Different algorithms must be used for simple types, classes and structs, collections and
		/// enumerated types.  
		/// </summary>
		/// <remarks>
		/// Internally, the XmlDataReflector class uses an algorithm group for each of these that 
		/// handle their specific type of object.
		/// </remarks>
		private interface IAlgorithmGroup
		{
			/// <summary>
			/// Invoke the default constructor to create a new instance of a specific type.
			/// </summary>
			/// <returns></returns>
			object CreateInstance();

			/// <summary>
			/// Serialize an object into the current node, using the specific serialization algorithm.
			/// </summary>
			/// <param name="parentNode">Where to write new nodes.</param>
			/// <param name="propInfo">The reflection information of a member to serialize into an XML node.</param>
			/// <param name="obj">The actual object being serialized.</param>
			void Serialize(XPathNavigator parentNode, PropertyInfo propInfo, object obj);

			/// <summary>
			/// Deserialize an object from selected node, using the specific deserialization algorithm.
			/// </summary>
			/// <param name="obj">The object being deserialized into.</param>
			/// <param name="propInfo">The reflection information of a member to deserialize from an XML node.</param>
			/// <param name="parentNode">From where to read nodes.</param>
			void Deserialize(object obj, PropertyInfo propInfo, XPathNavigator parentNode);
		}
		#endregion

		#region Fields
		private static IDictionary<Type, IAlgorithmGroup> m_algorithmGroupStaticCache;
		#endregion

		#region Public Methods
		/// <summary>
		/// Serialize a .NET object into an XML document.
		/// </summary>
		/// <typeparam name="T">The type of object to be serialized.</typeparam>
		/// <param name="obj">The actual object to serialize.</param>
		/// <param name="rootName">The name that should be used to create the root document element.</param>
		/// <param name="document">The new document the object is serialized to.</param>
		/// <returns>True if the object was successfully serialized to XML.</returns>
		public static bool Serialize<T>(T obj, string rootName, out XmlDocument document)
		{
			document = new XmlDocument();
			XPathNavigator navigator = document.CreateNavigator();
			return XmlDataReflector.Serialize<T>(obj, rootName, navigator);
		}

		/// <summary>
		/// Serialize a .NET object into an XML node, that is a child of current XML node.
		/// </summary>
		/// <typeparam name="T">The type of object to be serialized.</typeparam>
		/// <param name="obj">The actual object to serialize.</param>
		/// <param name="rootName">The name of the root element to associated with the object.</param>
		/// <param name="currentNode">The current XML node being examined and where data is being serialized into.</param>
		/// <returns>True if the object was successfully serialized to XML.</returns>
		public static bool Serialize<T>(T obj, string rootName, XPathNavigator currentNode)
		{
			XPathNavigator rootNav = currentNode.CreateNavigator();
			// The root element is written by string concatenation, so rootName must be a valid XML
			// name with no markup characters.
			rootNav.AppendChild(@"<" + rootName + @"/>");
			// Selecting the first child with this name means that, if currentNode already holds a
			// same-named child, that earlier element receives the data.
			rootNav = rootNav.SelectSingleNode(@"./" + rootName);
			return HelpSerialize(obj, rootNav);
		}

		/// <summary>
		/// Deserialize a .NET object from an XML document.
		/// </summary>
		/// <typeparam name="T">The type of object to be deserialized.</typeparam>
		/// <param name="document">The XML document containing object data.</param>
		/// <param name="obj">The newly constructed, deserialized object.</param>
		/// <returns>True if the object was successfully deserialized from XML.</returns>
		public static bool Deserialize<T>(XPathDocument document, out T obj)
		{
			XPathNavigator rootNav = document.CreateNavigator();
			// This selects the document element, which is the node representing the object itself.
			rootNav = rootNav.SelectSingleNode(@"./*");
			return XmlDataReflector.Deserialize<T>(rootNav, out obj);
		}

		/// <summary>
		/// Deserialize a .NET object from an XML document node.
		/// </summary>
		/// <typeparam name="T">The type of object to be deserialized.</typeparam>
		/// <param name="currentNode">The XML node to use for creating the .NET object. Note that
		/// this should be a node corresponding to the actual the .NET object and not the parent element that
		/// contains all nodes the form the .NET object.</param>
		/// <param name="obj">The newly constructed, deserialized object.</param>
		/// <returns>True if the object was successfully deserialized from XML.</returns>
		public static bool Deserialize<T>(XPathNavigator currentNode, out T obj)
		{
			IAlgorithmGroup algGrp = FindAlgorithmGroup(typeof(T));
			// For a class or struct type, this is a new instance from its parameterless
			// constructor, or null if it has none. In the null case HelpDeserialize returns false.
			object retVal = algGrp.CreateInstance();
			bool success = HelpDeserialize(currentNode, retVal);
			obj = (T)retVal;
			return success;
		}
		#endregion

		#region Private Serialize Methods
		/// <summary>
		/// Serialize a .NET object into an XML node, that is a child of current XML node.
		/// </summary>
		/// <param name="obj">The .NET object to serialize.</param>
		/// <param name="currentNode">Generally, a node that corresponds to the actual .NET object
		/// being serialized. The method will add child nodes to this node as necessary to represent
		/// the .NET object.</param>
		private static bool HelpSerialize(object obj, XPathNavigator currentNode)
		{
			// A null value or node writes nothing and reports false. Callers inside the class
			// ignore the result, so a null nested value is simply left out.
			if (obj == null || currentNode == null)
			{
				return false;
			}

			// Only public instance properties with a getter are written. Fields are never written.
			foreach (PropertyInfo prop in GetReadableProperties(obj.GetType()))
			{
				MappingInfo mapInfo = GetMappingInfo(prop);
				IAlgorithmGroup algGrp = FindAlgorithmGroup(mapInfo.PropertyType);
				if (algGrp != null)
				{
					algGrp.Serialize(currentNode, prop, obj);
				}
			}
			return true;
		}
		#endregion

		#region Private Deserialize Methods
		/// <summary>
		/// Deserialize a .NET object from an XML node, and use the algorithm group
		/// to correctly assign the values.
		/// </summary>
		/// <param name="currentNode"></param>
		/// <param name="obj"></param>
		private static bool HelpDeserialize(XPathNavigator currentNode, object obj)
		{
			if(currentNode == null || obj == null)
			{
				return false;
			}
			
			// Only public instance properties with a setter are read back, so a get-only property
			// is written but never restored.
			foreach (PropertyInfo prop in GetWritableProperties(obj.GetType()))
			{
				MappingInfo mapInfo = GetMappingInfo(prop);
				IAlgorithmGroup algGrp = FindAlgorithmGroup(mapInfo.PropertyType);
				if (algGrp != null)
				{
					algGrp.Deserialize(obj, prop, currentNode);
				}
			}
			return true;
		}
		#endregion

		#region Private Reflector Methods

		private static IEnumerable<PropertyInfo> GetReadableProperties(Type typ)
		{
			foreach(PropertyInfo prop in typ.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if(prop.CanRead && prop.GetIndexParameters().Length == 0)
				{
					yield return prop;
				}
			}
		}

		private static IEnumerable<PropertyInfo> GetWritableProperties(Type typ)
		{
			foreach (PropertyInfo prop in typ.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (prop.CanWrite)
				{
					yield return prop;
				}
			}
		}

		/// <summary>
		/// Find a specific method by name with a certain number of parameters for a .NET type.
		/// </summary>
		/// <param name="typ"></param>
		/// <param name="name"></param>
		/// <param name="paramCount"></param>
		/// <returns>The MethodInfo if found, null otherwise.</returns>
		private static MethodInfo FindMethod(Type typ, string name, int paramCount)
		{
			MethodInfo retVal = null;
			try
			{
				// GetMethod by name throws AmbiguousMatchException when the name is overloaded.
				// That case is turned into a null result.
				retVal = typ.GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
			}
			catch (AmbiguousMatchException)
			{
				/* The particular method was not found because of ambiguity, return null. */
			}
			if (retVal != null && retVal.GetParameters() != null)
			{
				// A single method with the right name but a different parameter count also counts
				// as not found.
				if (retVal.GetParameters().Length != paramCount)
				{
					/* Wrong method found. */
					retVal = null;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Iterate the attributes of any .NET member, and create a processable
		/// XmlAttributes object that corresponds to those attributes.
		/// </summary>
		/// <param name="member"></param>
		private static XmlAttributes GetXmlAttributes(MemberInfo member)
		{
			XmlAttributes xAttributes = new XmlAttributes();
			// Passing true includes attributes inherited from base members.
			foreach (Attribute attr in member.GetCustomAttributes(true))
			{
				XmlIgnoreAttribute xigAt = attr as XmlIgnoreAttribute;
				if (xigAt != null)
				{
					xAttributes.XmlIgnore = true;
				}

				XmlAttributeAttribute xats = attr as XmlAttributeAttribute;
				if (xats != null)
				{
					xAttributes.XmlAttribute = xats;
				}

				XmlElementAttribute xel = attr as XmlElementAttribute;
				if (xel != null)
				{
					xAttributes.XmlElements.Add(xel);
				}
			}
			return xAttributes;
		}

		#endregion

		#region Private MappingInfo Methods

		/// <summary>
		/// Create the mapping information for a property.
		/// </summary>
		/// <returns></returns>
		private static MappingInfo GetMappingInfo(PropertyInfo member)
		{
			MappingInfo mapInfo = new MappingInfo();
			GetXmlAttributes(member);
			// The XML node name is always the property name as declared. Case is only relaxed when
			// reading, through FlipCapitalization.
			mapInfo.ChildNodeName = member.Name;
			mapInfo.PropertyType = member.PropertyType;
			return mapInfo;
		}

		/// <summary>
		/// Private class used by algorithms internally when determining what XML
		/// nodes to deserialize to or serialize from.
		/// </summary>
		private class MappingInfo
		{
			public Type PropertyType { get; set; }
			public string ChildNodeName { get; set; }
		}
		#endregion

		#region Private XmlNode Methods
		/// <summary>
		/// Select an attribute by name from the current XML node.
		/// </summary>
		private static XPathNavigator SelectAttribute(string attributeName, XPathNavigator currentNode)
		{
			XPathNavigator xpNav = null;

			if (!string.IsNullOrEmpty(attributeName) && currentNode != null)
			{
				// Only direct attributes of currentNode are searched. The names are placed in
				// XPath unescaped, so they must be valid XML names.
				xpNav = currentNode.SelectSingleNode(@"./@" + attributeName);
				if (xpNav == null)
				{
					xpNav = currentNode.SelectSingleNode(@"./@" + XmlDataReflector.FlipCapitalization(attributeName));
				}
			}
			return xpNav;
		}

		/// <summary>
		/// Select an element by name from the current XML node.
		/// </summary>
		/// <param name="elementName"></param>
		/// <param name="currentNode"></param>
		/// <returns></returns>
		private static XPathNavigator SelectElement(string elementName, XPathNavigator currentNode)
		{
			XPathNavigator xpNav = null;

			if (!string.IsNullOrEmpty(elementName) && currentNode != null)
			{
				xpNav = currentNode.SelectSingleNode(@"./" + elementName);
				if (xpNav == null)
				{
					xpNav = currentNode.SelectSingleNode(@"./" + XmlDataReflector.FlipCapitalization(elementName));
				}
			}
			return xpNav;
		}

		/// <summary>
		/// If name starts with capital letter, return first-letter-lowercized version
		/// of same name, otherwise return firs-letter-uppercased version of name given
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private static string FlipCapitalization(string name)
		{
			string retVal = null;
			// Callers pass only non-empty names, so name[0] is always present. For example, "Name"
			// becomes "name", "name" becomes "Name", and "_id" stays "_id".
			char firstLetter = name[0];
			string remainingName = name.Substring(1);
			if (Char.IsUpper(firstLetter))
			{
				retVal = Char.ToLower(firstLetter) + remainingName;
			}
			else if (Char.IsLower(firstLetter))
			{
				retVal = Char.ToUpper(firstLetter) + remainingName;
			}
			else
			{
				retVal = name;
			}
			return retVal;
		}
		#endregion

		#region Private Algorithm Group Methods

		// *******************************************************************************************
		// CLASS: SimpleTypeAlgorithmGroup                                                          **
		// *******************************************************************************************
		/// <summary>
		/// This algorithm is used to serialize and deserialized objects of .NET value 
		/// types (generally numbers and enums).
		/// </summary>
		private class SimpleTypeAlgorithmGroup : IAlgorithmGroup
		{
			private Type AssociatedType { get; set; }
			private Func<object, string> ConvertToString { get; set; }
			private Func<string, object> ConvertToType { get; set; }

			public SimpleTypeAlgorithmGroup(Type type, Func<object, string> convertToString,
				Func<string, object> convertToType)
			{
				AssociatedType = type;
				ConvertToString = convertToString;
				ConvertToType = convertToType;
			}

			public object CreateInstance()
			{
				/* Simple types do not have constructors. */
				return null;
			}

			public void Serialize(XPathNavigator parentNode, PropertyInfo propInfo, object obj)
			{
				MappingInfo mapInfo = XmlDataReflector.GetMappingInfo(propInfo);
				object propVal = propInfo.GetValue(obj, null);
				if (propVal != null)
				{
					string strVal = ConvertToString(propVal);
					if (strVal != null)
					{
						// A null string from the converter means no attribute is written. An unset
						// nullable is already skipped above, because its boxed value is null.
						parentNode.CreateAttribute(null, mapInfo.ChildNodeName, null, strVal);
					}
				}
			}

			public void Deserialize(object obj, PropertyInfo propInfo, XPathNavigator parentNode)
			{
				MappingInfo mapInfo = XmlDataReflector.GetMappingInfo(propInfo);
				// An attribute is tried first, then a child element of the same name. Each lookup
				// also tries the name with its first letter's case flipped, so "Count" also
				// matches "count".
				XPathNavigator childNode = XmlDataReflector.SelectAttribute(mapInfo.ChildNodeName, parentNode);
				if (childNode == null)
				{
					childNode = XmlDataReflector.SelectElement(mapInfo.ChildNodeName, parentNode);
				}

				object val = null;
				if (childNode != null)
				{
					string attrVal = childNode.Value;
					// An empty or missing value leaves val null, so the property keeps whatever
					// value it already had, for example one set by its constructor.
					if (!string.IsNullOrEmpty(attrVal))
					{
						val = ConvertToType(attrVal);
					}
				}
				// Unless the type is by-ref, a null result never reaches SetValue, so a missing,
				// empty or unreadable value leaves the property unchanged.
				if (val != null || mapInfo.PropertyType.IsByRef)
				{
					try
					{
						propInfo.SetValue(obj, val, null);
					}
					catch (Exception ex)
					{
						throw ex;
					}
				}
			}
		}

		// *******************************************************************************************
		// CLASS: ComplexTypeGroupAlgorithm                                                         **
		// *******************************************************************************************
		/// <summary>
		/// This algorithm is used to serialize and deserialize a class or struct member.
		/// </summary>
		private class ComplexTypeGroupAlgorithm : IAlgorithmGroup
		{
			private Type AssociatedType { get; set; }

			public ComplexTypeGroupAlgorithm(Type type)
			{
				AssociatedType = type;
			}

			public object CreateInstance()
			{
				object obj = null;
				try
				{
					obj = Activator.CreateInstance(AssociatedType);
				}
				catch (MissingMethodException)
				{
					// Type does not have a public, parameterless constructor.
					// Nothing we can do about that.
				}

				return obj;
			}

			public void Serialize(XPathNavigator parentNode, PropertyInfo propInfo, object obj)
			{
				MappingInfo mapInfo = XmlDataReflector.GetMappingInfo(propInfo);
				object propVal = propInfo.GetValue(obj, null);
				if (propVal != null)
				{
					// Each property name occurs only once per object, so selecting the first child
					// with this name finds the element just appended.
					parentNode.AppendChildElement(null, mapInfo.ChildNodeName, null, null);
					XPathNavigator childNav = parentNode.SelectSingleNode(@"./" + mapInfo.ChildNodeName);
					XmlDataReflector.HelpSerialize(propVal, childNav);
				}
			}

			public void Deserialize(object obj, PropertyInfo propInfo, XPathNavigator parentNode)
			{
				MappingInfo mapInfo = XmlDataReflector.GetMappingInfo(propInfo);
				// The nested object is read only from a child element, never from an attribute.
				XPathNavigator childNode = XmlDataReflector.SelectElement(mapInfo.ChildNodeName, parentNode);
				if (childNode != null)
				{
					object tempVal = propInfo.GetValue(obj, null);
					// An existing instance is filled in place. A new one is created only when the
					// property is null and the type has a public parameterless constructor.
					if (tempVal == null)
					{
						object tempObj = CreateInstance();
						if (tempObj != null)
						{
							propInfo.SetValue(obj, tempObj, null);
							tempVal = tempObj;
						}
					}
					if (tempVal != null)
					{
						XmlDataReflector.HelpDeserialize(childNode, tempVal);
					}
				}
				else
				{
					// If the element is absent, the member is set to null. On a struct-typed
					// property this assigns the default value.
					propInfo.SetValue(obj, null, null);
				}
			}
		}

		// *******************************************************************************************
		// CLASS: ListTypeAlgorithmGroup                                                            **
		// *******************************************************************************************
		/// <summary>
		/// This algorithm is used to serialize and deserialize a List<T>.
		/// </summary>
		private class ListTypeAlgorithmGroup : IAlgorithmGroup
		{
			private Type AssociatedType { get; set; }

			private Type AssociatedItemType
			{
				get
				{
					// AssociatedType is always a closed List<T> here, so the first generic
					// argument is the item type.
					return AssociatedType.GetGenericArguments()[0];
				}
			}

			private string ItemElementName
			{
				get { return "item"; }
			}

			public ListTypeAlgorithmGroup(Type type)
			{
				AssociatedType = type;
			}

			public object CreateInstance()
			{
				object obj = null;
				try
				{
					obj = Activator.CreateInstance(AssociatedType);
				}
				catch (MissingMethodException)
				{
					// Type does not have a public, parameterless constructor.
					// Nothing we can do about that.
				}

				return obj;
			}

			public void Serialize(XPathNavigator parentNode, PropertyInfo propInfo, object obj)
			{
				MappingInfo mapInfo = XmlDataReflector.GetMappingInfo(propInfo);
				object propVal = propInfo.GetValue(obj, null);
				// A null list writes no element. An empty list writes an empty element, so the two
				// differ when read back: an empty list gives an empty list, and a missing element
				// gives null.
				IEnumerable propEnumerable = propVal as IEnumerable;
				if(propEnumerable != null)
				{	
					parentNode.AppendChildElement(null, mapInfo.ChildNodeName, null, null);
					XPathNavigator childNav = parentNode.SelectSingleNode(@"./" + mapInfo.ChildNodeName);
					string itemNodeName = ItemElementName;
					foreach (object item in propEnumerable)
					{
						childNav.AppendChildElement(null, itemNodeName, null, null);
						// [last()] selects the item just appended. Without it, every item would be
						// written into the first <item> element.
						XPathNavigator itemParentNode = childNav.SelectSingleNode(@"./" + itemNodeName + @"[last()]");
						XmlDataReflector.HelpSerialize(item, itemParentNode);
					}
				}
			}

			public void Deserialize(object obj, PropertyInfo propInfo, XPathNavigator parentNode)
			{
				MappingInfo mapInfo = XmlDataReflector.GetMappingInfo(propInfo);
				XPathNavigator childNode = XmlDataReflector.SelectElement(mapInfo.ChildNodeName, parentNode);
				if (childNode != null)
				{
					// Items read from XML are added to any list the object already holds; the list
					// is not cleared first.
					object tempVal = propInfo.GetValue(obj, null);
					if (tempVal == null)
					{
						object tempObj = CreateInstance();
						if (tempObj != null)
						{
							propInfo.SetValue(obj, tempObj, null);
							tempVal = tempObj;
						}
					}
					IEnumerable tempListVal = tempVal as IEnumerable;
					if (tempListVal != null)
					{
						IAlgorithmGroup itemAlgGrp = XmlDataReflector.FindAlgorithmGroup(AssociatedItemType);
						// FindMethod returns null when Add is overloaded or takes other than one
						// parameter, and then no items are read.
						MethodInfo method = XmlDataReflector.FindMethod(AssociatedType, @"Add", 1);
						if (method != null && itemAlgGrp != null)
						{
							string itemNodeName = ItemElementName;
							// Only child elements named "item" are read, in document order, so the
							// list order is preserved.
							XPathNodeIterator childNodeIter = childNode.Select(@"./" + itemNodeName);
							while (childNodeIter.MoveNext())
							{
								XPathNavigator itemParentNode = childNodeIter.Current;
								// For item types in the simple cache, CreateInstance returns null,
								// so HelpDeserialize does nothing and a null is added for each
								// item. Only class or struct items are read back with their
								// properties.
								object itemObj = itemAlgGrp.CreateInstance();
								XmlDataReflector.HelpDeserialize(itemParentNode, itemObj);
								method.Invoke(tempVal, new object[] { itemObj });
							}									
						}
					}
				}
				else
				{
					// If the list element is absent, the property is set to null, replacing any
					// list the constructor created.
					propInfo.SetValue(obj, null, null);
				}
			}
		}

		// *******************************************************************************************
		// METHOD: FindAlgorithmGroup                                                               **
		// *******************************************************************************************
		/// <summary>
		/// Find the algorithm group that handles a specific .NET type.
		/// </summary>
		/// <remarks>
		/// Cached algorithms are used for simple types; enums, nullable enums, lists and
		/// complex types get a newly created algorithm group.
		/// </remarks>
		private static IAlgorithmGroup FindAlgorithmGroup(Type type)
		{
			IAlgorithmGroup algGrp = null;
			if (AlgorithmGroupStaticCache.TryGetValue(type, out algGrp))
			{
				return algGrp;
			}
			// Order matters: the cache is checked first, so every built-in value type and its
			// Nullable form is handled before the generic checks below. Any other Nullable<T> is
			// treated as a nullable enum, and every other type not matched here, including arrays
			// and non-List collections, is treated as a complex type.
			if (type.IsEnum)
			{
				return CreateEnumAlgorithmGroup(type);
			}
			if (type.IsGenericType)
			{
				if (type.GetGenericTypeDefinition() == typeof(Nullable<>))
				{
					// Reaching this line means T has no cached group, so T is expected to be an
					// enum.
					return CreateNullableEnumAlgorithmGroup(type.GetGenericArguments()[0]);
				}
				if (type.GetGenericTypeDefinition() == typeof(List<>))
				{
					return CreateListTypeAlgorithmGroup(type);
				}
			}
			return CreateComplexTypeAlgorithmGroup(type);
		}

		// *******************************************************************************************
		// PROPERTY: AlgorithmGroupStaticCache                                                      **
		// *******************************************************************************************
		/// <summary>
		/// Get the cached, default algorithms for .NET simple types.
		/// </summary>
		/// <remarks>
		/// Algorithms that are dependent on nested generics are not cached,
		/// since they are not feasible to get un-mucked.
		/// </remarks>
		private static IDictionary<Type, IAlgorithmGroup> AlgorithmGroupStaticCache
		{
			get
			{
				// The dictionary is filled in full before it is assigned to the field, so a reader
				// never sees a partial cache. Two threads arriving at once may each build one, and
				// the last assignment wins.
				if (m_algorithmGroupStaticCache == null)
				{
					Dictionary<Type, IAlgorithmGroup> staticCache = new Dictionary<Type, IAlgorithmGroup>();

					AddAlgorithmGroup<string>(staticCache, s => s, s => s);

					AddValueTypeAlgorithmGroups<bool>(staticCache, XmlConvert.ToString, XmlConvert.ToBoolean);
					AddValueTypeAlgorithmGroups<byte>(staticCache, XmlConvert.ToString, XmlConvert.ToByte);
					AddValueTypeAlgorithmGroups<char>(staticCache, XmlConvert.ToString, XmlConvert.ToChar);
					AddValueTypeAlgorithmGroups<decimal>(staticCache, XmlConvert.ToString, XmlConvert.ToDecimal);
					AddValueTypeAlgorithmGroups<double>(staticCache, XmlConvert.ToString, XmlConvert.ToDouble);
					AddValueTypeAlgorithmGroups<short>(staticCache, XmlConvert.ToString, XmlConvert.ToInt16);
					AddValueTypeAlgorithmGroups<int>(staticCache, XmlConvert.ToString, XmlConvert.ToInt32);
					AddValueTypeAlgorithmGroups<long>(staticCache, XmlConvert.ToString, XmlConvert.ToInt64);
					AddValueTypeAlgorithmGroups<sbyte>(staticCache, XmlConvert.ToString, XmlConvert.ToSByte);
					AddValueTypeAlgorithmGroups<float>(staticCache, XmlConvert.ToString, XmlConvert.ToSingle);
					AddValueTypeAlgorithmGroups<ushort>(staticCache, XmlConvert.ToString, XmlConvert.ToUInt16);
					AddValueTypeAlgorithmGroups<uint>(staticCache, XmlConvert.ToString, XmlConvert.ToUInt32);
					AddValueTypeAlgorithmGroups<ulong>(staticCache, XmlConvert.ToString, XmlConvert.ToUInt64);
					AddValueTypeAlgorithmGroups<DateTime>(staticCache, FormatFromDateTime, ParseToDateTime);
					AddValueTypeAlgorithmGroups<TimeSpan>(staticCache, FormatFromTimeSpan, ParseToTimeSpan);

					m_algorithmGroupStaticCache = staticCache;
				}
				return m_algorithmGroupStaticCache;
			}
		}

		private static void AddValueTypeAlgorithmGroups<T>(Dictionary<Type, IAlgorithmGroup> handlerDict,
			Func<T, string> rawToString, Func<string, T> rawToType)
			where T: struct
		{
			handlerDict.Add(typeof(T), XmlDataReflector.CreateSimpleAlgorithmGroup(rawToString, rawToType));
			// Each value type is registered twice, once as T and once as T?, so nullable
			// primitives never reach the nullable-enum branch of FindAlgorithmGroup.
			handlerDict.Add(typeof(Nullable<T>), CreateNullableTypeAlgorithmGroup(rawToString, rawToType));
		}

		private static void AddAlgorithmGroup<T>(Dictionary<Type, IAlgorithmGroup> handlerDict,
			Func<T, string> rawToString, Func<string, T> rawToType)
		{
			handlerDict.Add(typeof(T), XmlDataReflector.CreateSimpleAlgorithmGroup(rawToString, rawToType));
		}

		private static IAlgorithmGroup CreateComplexTypeAlgorithmGroup(Type type)
		{
			return new ComplexTypeGroupAlgorithm(type);
		}

		private static IAlgorithmGroup CreateListTypeAlgorithmGroup(Type type)
		{
			return new ListTypeAlgorithmGroup(type);
		}

		private static IAlgorithmGroup CreateEnumAlgorithmGroup(Type type)
		{
			var enumFmt = EnumFormatter(type);
			// A value that fails to parse falls back to the first declared enum value rather than
			// throwing. For example, "Bogus" read into an enum whose members are Red and Green
			// yields Red.
			var enumParse = EatConversionErrors(EnumParser(type), Enum.GetValues(type).GetValue(0));
			return new SimpleTypeAlgorithmGroup(type, enumFmt, enumParse);
		}

		private static IAlgorithmGroup CreateNullableEnumAlgorithmGroup(Type type)
		{
			Func<object, string> enumFmt = UnboxFromNullable(type, EnumFormatter(type));
			// A nullable enum that fails to parse yields null, so the property is left unchanged
			// rather than set to a default.
			Func<string, object> enumParse = EatConversionErrors(BoxIntoNullable(type, EnumParser(type)), null);
			return new SimpleTypeAlgorithmGroup(MakeClosedNullableType(type), enumFmt, enumParse);
		}

		private static IAlgorithmGroup CreateNullableTypeAlgorithmGroup<T>(Func<T, string> rawToString, Func<string, T> rawToType)
			where T : struct
		{
			Func<object, string> boolFmt = UnboxFromNullable(typeof(T), UnboxFromObject(rawToString));
			// Parse failures yield null here, so an unreadable value leaves a nullable property as
			// it was. The non-nullable group below instead returns default(T), so "abc" read into
			// an int gives 0.
			Func<string, object> boolParse = EatConversionErrors(BoxIntoNullable(typeof(T), BoxIntoObject(rawToType)), null);
			return new SimpleTypeAlgorithmGroup(typeof(Nullable<T>), boolFmt, boolParse);
		}

		private static IAlgorithmGroup CreateSimpleAlgorithmGroup<T>(Func<T, string> rawToString, Func<string, T> rawToType)
		{
			Func<object, string> boolFmt = UnboxFromObject(rawToString);
			Func<string, object> boolParse = EatConversionErrors(BoxIntoObject(rawToType), default(T));
			return new SimpleTypeAlgorithmGroup(typeof(T), boolFmt, boolParse);
		}

		private static Func<object, string> UnboxFromObject<T>(Func<T, string> originalFunc)
		{
			// The cast assumes the boxed value is exactly T. The dictionary key ensures this,
			// because the group is chosen by the property type.
			Func<object, string> retVal = o => originalFunc((T)o);
			return retVal;
		}

		private static Func<string, object> BoxIntoObject<T>(Func<string, T> originalFunc)
		{
			Func<string, object> retVal = s => originalFunc(s);
			return retVal;
		}

		private static Func<string, object> EnumParser(Type type)
		{
			Func<string, object> retVal = s => ParseToEnum(type, s);
			return retVal;
		}

		private static Func<object, string> EnumFormatter(Type type)
		{
			Func<object, string> retVal = o => FormatFromEnum(type, o);
			return retVal;
		}

		private static Func<string, object> BoxIntoNullable(Type type, Func<string, object> originalFunc)
		{
			Type nullableType = MakeClosedNullableType(type);
			Func<string, object> retVal = s =>
			{
				object o1 = originalFunc(s);
				// Creating a Nullable<T> through Activator and boxing it produces a boxed T, not a
				// boxed Nullable, so SetValue accepts it on a T? property.
				return Activator.CreateInstance(nullableType, new object[] { o1 });
			};
			return retVal;
		}

		private static Func<object, string> UnboxFromNullable(Type type, Func<object, string> originalFunc)
		{
			Type nullableType = MakeClosedNullableType(type);
			PropertyInfo hasValueProp = nullableType.GetProperty("HasValue");
			PropertyInfo valueProp = nullableType.GetProperty("Value");
			if(hasValueProp == null || valueProp == null)
			{
				throw new ArgumentException("Internal error: Type is missing operations.");
			}
			Func<object, string> retVal = o =>
			{
				// A boxed Nullable with no value arrives as null and is skipped by Serialize, so
				// the empty-string branch is only a guard.
				object hasValueObj = hasValueProp.GetValue(o, null);
				if ((bool)hasValueObj)
				{
					object o1 = valueProp.GetValue(o, null);
					return originalFunc(o1);
				}
				return string.Empty;
			};
			return retVal;
		}

		private static Func<string, object> EatConversionErrors(Func<string, object> convertToType, object defaultValue)
		{
			// Every exception from the converter is swallowed and replaced by the default value.
			// This is what lets bad input deserialize without failing.
			return (s =>
			{
				try
				{
					return convertToType(s);
				}
				catch (Exception)
				{
					// Return the given default value.
				}
				return defaultValue;
			});
		}

		private static Type MakeClosedNullableType(Type type)
		{
			// Nullable<T> needs a value type, so a nullable reference type cannot be built here.
			if(!type.IsValueType)
			{
				throw new ArgumentException("Internal error: Argument must be a value type");
			}
			Type unclosedType = typeof(Nullable<>);
			Type closedType = unclosedType.MakeGenericType(new Type[] { type });
			return closedType;
		}
		#endregion

		#region Private Formatting Methods

		private static DateTime ParseToDateTime(string s)
		{
			try
			{
				/* Tries to use an accurate serialization based on whether string 
				 * uses 'Z' to signal UTC time. */
				return XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.RoundtripKind);
			}
			catch (FormatException)
			{
				/* Date didn't have 'Z' on it. */
			}

			/* If no 'Z' on string, try to serialize in a less accurate form, because 
			 * WCF DataContractSerializer will actually notice the distinction. */
			return XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.Unspecified);
		}

		private static string FormatFromDateTime(DateTime dt)
		{
			return XmlConvert.ToString(dt, XmlDateTimeSerializationMode.RoundtripKind);
		}

		private static TimeSpan ParseToTimeSpan(string s)
		{
			try
			{
				// TimeSpan.Parse reads the format written by FormatFromTimeSpan, such as
				// "1.02:03:04". XmlConvert.ToTimeSpan then covers ISO 8601 durations such as
				// "P1DT2H".
				return TimeSpan.Parse(s);
			}
			catch (FormatException)
			{
				/* Invalid format for parse, try other route. */
			}
			catch (OverflowException)
			{
				/* Too large, so we have to do it the other route. */
			}

			return XmlConvert.ToTimeSpan(s);
		}

		private static string FormatFromTimeSpan(TimeSpan ts)
		{
			// The output is the invariant "[-][d.]hh:mm:ss[.fffffff]" form, which ParseToTimeSpan
			// reads back first.
			return ts.ToString();
		}

		private static object ParseToEnum(Type type, string s)
		{
			return Enum.Parse(type, s);
		}

		private static string FormatFromEnum(Type type, object o)
		{
			// With "g", a Flags combination is written as a comma list, for example "Read, Write",
			// which Enum.Parse accepts back.
			return Enum.Format(type, o, "g");
		}
		#endregion
	}
}
