/*
 * Checks that the precompiled MetaFizSerializer and a reflection-built RuntimeTypeModel agree on
 * each listed meta manager, the options proto and a bare reward. Fill visits an object's public
 * [ProtoMember] fields and properties and asks Make for a value, and Make calls back into Fill for
 * nested messages, so objects are populated down to a fixed depth. AssertSameAsRuntime then
 * encodes through both models, decodes the runtime bytes through each, and compares what comes
 * back by encoding it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MetaFiz;
using ProtoBuf;
using ProtoBuf.Meta;
using Xunit;

namespace Fiz.Tests
{
	// The precompiled MetaFizSerializer must write the same bytes as protobuf-net's reflection model built from the
	// src/MetaFiz attributes, and decode them to the same values.
	public class SerializerTests
	{
		static readonly TypeModel Precompiled = new MetaFizSerializer();
		/// <summary>
		/// Runtime starts empty and takes each type's layout from its protobuf-net attributes when
		/// first asked to serialize it.
		/// </summary>
		static readonly RuntimeTypeModel Runtime = RuntimeTypeModel.Create();
		/// <summary>
		/// Incremented on every Make call, even ones that return null, so the first int filled is 1
		/// and a float filled next is 2.5; xUnit makes a new instance per test, so it restarts at
		/// 0.
		/// </summary>
		int counter;

		[Fact]
		public void MetaManagersMatchRuntimeModel()
		{
			Type[] metaTypes = { typeof(MetaBeerBatch), typeof(MetaChallenge), typeof(MetaEffect), typeof(MetaEmployee), typeof(MetaEquipment),
				typeof(MetaEvent), typeof(MetaFlavor), typeof(MetaGossip), typeof(MetaItem), typeof(MetaItemShopSet), typeof(MetaMarketplace),
				typeof(MetaOutfit), typeof(MetaPlayer), typeof(MetaRecipe), typeof(MetaReward), typeof(MetaScrapSet), typeof(MetaStyle),
				typeof(MetaTasteProfile), typeof(MetaTip) };
			foreach (Type metaType in metaTypes)
			{
				Type managerType = typeof(DOMetaManager<>).MakeGenericType(metaType);
				AssertSameAsRuntime(Fill(Activator.CreateInstance(managerType), 0), managerType);
			}
			AssertSameAsRuntime(Fill(new DOOptionsProto(), 0), typeof(DOOptionsProto));
			// a MetaReward on its own (the server's promo answer) goes through its root type, Meta
			AssertSameAsRuntime(Fill(new MetaReward(), 0), typeof(MetaReward));
		}

		void AssertSameAsRuntime(object value, Type type)
		{
			byte[] expected = Bytes(Runtime, value);
			Assert.Equal(expected, Bytes(Precompiled, value));
			// Both models decode the same reference bytes; the null argument asks each to create a
			// fresh instance of type.
			object fromPrecompiled = Precompiled.Deserialize(new MemoryStream(expected), null, type);
			object fromRuntime = Runtime.Deserialize(new MemoryStream(expected), null, type);
			Assert.Equal(fromRuntime.GetType(), fromPrecompiled.GetType());
			// The decoded objects are compared by encoding both through the runtime model, so a
			// field that either decoder dropped or misread changes the bytes.
			Assert.Equal(Bytes(Runtime, fromRuntime), Bytes(Runtime, fromPrecompiled));
		}

		static byte[] Bytes(TypeModel model, object value)
		{
			MemoryStream stream = new MemoryStream();
			model.Serialize(stream, value);
			return stream.ToArray();
		}

		// Gives every [ProtoMember] a non-default value, two elements per collection.
		object Fill(object obj, int depth)
		{
			foreach (MemberInfo member in obj.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				if (member.GetCustomAttribute<ProtoMemberAttribute>(true) == null)
				{
					continue;
				}
				PropertyInfo property = member as PropertyInfo;
				FieldInfo field = member as FieldInfo;
				Type type = property != null ? property.PropertyType : field != null ? field.FieldType : null;
				object value = type == null ? null : Make(type, depth);
				// Make returns null only when the depth limit stops a non-primitive member, which
				// then keeps its constructed value.
				if (value == null)
				{
					continue;
				}
				if (property != null)
				{
					property.SetValue(obj, value);
				}
				else
				{
					field.SetValue(obj, value);
				}
			}
			return obj;
		}

		object Make(Type type, int depth)
		{
			counter++;
			if (type == typeof(int)) return counter;
			if (type == typeof(float)) return counter + 0.5f;
			if (type == typeof(bool)) return true;
			if (type == typeof(string)) return "s" + counter;
			if (type.IsEnum) return Enum.ToObject(type, 1);
			// From depth 3, only primitives and enums get values. A manager's array member is made
			// at depth 0, its elements at 1 and their members at 2; a message array found there
			// gets elements at depth 3, which come back null.
			if (depth > 2) return null;
			// The second pair holds 0, so a map entry with a default value is round-tripped as
			// well.
			if (type == typeof(Dictionary<int, int>)) return new Dictionary<int, int> { { counter, counter + 1 }, { counter + 2, 0 } };
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), 2);
				array.SetValue(Make(type.GetElementType(), depth + 1), 0);
				array.SetValue(Make(type.GetElementType(), depth + 1), 1);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				list.Add(Make(type.GetGenericArguments()[0], depth + 1));
				list.Add(Make(type.GetGenericArguments()[0], depth + 1));
				return list;
			}
			// Any other type is treated as a nested message, created with its parameterless
			// constructor and filled one level deeper.
			return Fill(Activator.CreateInstance(type), depth + 1);
		}
	}
}
