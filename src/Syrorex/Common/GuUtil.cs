using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

namespace Syrorex.Common
{
	/// <summary>
	/// Instantiating prefabs from Resources, Transform shortcuts, a Bezier and a list shuffle, and
	/// the encrypted save files: an object is written as XML, encrypted with AES and kept as a
	/// base64 string, in a file under the persistent data path and in the cloud save.
	/// </summary>
	public static class GuUtil
	{
		// The save key is derived from this text; changing it makes every saved file unreadable.
		private const string save_passphrase = "Syrorex.Common.GuUtil save data";
		private static readonly byte[] save_salt = Encoding.UTF8.GetBytes("gu_util_save_salt");
		private const int save_key_iterations = 1000;

		private static byte[] save_key;

		#region ==================== Resources ====================
		/// <summary>
		/// Loads the prefab at the Resources path, instantiates it at the world position and
		/// rotation, names it and puts it under parent (null: scene root).
		/// </summary>
		public static GameObject InstantiateFromResource(string path, string name, Vector3 pos, Quaternion rot, Transform parent)
		{
			GameObject prefab = Resources.Load(path) as GameObject;
			GameObject go = UnityEngine.Object.Instantiate(prefab, pos, rot) as GameObject;

			go.name = name;
			go.transform.parent = parent;

			return go;
		}

		/// <summary>
		/// Same as InstantiateFromResource, returning the instance's component T (null when the
		/// prefab has none).
		/// </summary>
		public static T InstantiateFromResource<T>(string path, string name, Vector3 pos, Quaternion rot, Transform parent) where T : Component
		{
			GameObject go = InstantiateFromResource(path, name, pos, rot, parent);

			return go.GetComponent<T>();
		}
		#endregion

		#region ==================== Transform ====================
		public static void XYZ(this Transform t, Vector3 pos)
		{
			t.position = pos;
		}

		public static void XYZ(this Transform t, float x, float y, float z)
		{
			t.position = new Vector3(x, y, z);
		}

		public static void XYZ_L(this Transform t, Vector3 local_pos)
		{
			t.localPosition = local_pos;
		}

		public static void X_L(this Transform t, float local_x)
		{
			Vector3 local_pos = t.localPosition;
			local_pos.x = local_x;
			t.localPosition = local_pos;
		}

		public static void Y(this Transform t, float y)
		{
			Vector3 pos = t.position;
			pos.y = y;
			t.position = pos;
		}

		public static void SetTmPosX(this Transform t, float x)
		{
			Vector3 pos = t.position;
			pos.x = x;
			t.position = pos;
		}
		#endregion

		#region ==================== Math ====================
		/// <summary>
		/// Quadratic Bezier from p0 (t = 0) to p2 (t = 1) pulled towards the control point p1.
		/// </summary>
		public static Vector3 GetBezier(Vector3 p0, Vector3 p1, Vector3 p2, float t)
		{
			float u = 1f - t;

			return p0 * (u * u) + p1 * (2f * u * t) + p2 * (t * t);
		}

		/// <summary>
		/// Fisher-Yates shuffle in place.
		/// </summary>
		public static void Shuffle<T>(this List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);

				T temp = list[i];
				list[i] = list[j];
				list[j] = temp;
			}
		}
		#endregion

		#region ==================== Save file ====================
		public static string GetPersistentFilePath(string file_name)
		{
			return Path.Combine(Application.persistentDataPath, file_name);
		}

		public static bool IsFileExistInAssets(string path)
		{
			return File.Exists(path);
		}

		public static void DeleteFile(string path)
		{
			if (File.Exists(path))
				File.Delete(path);
		}

		/// <summary>
		/// Writes obj to the file at path and returns the same encrypted text, which the cloud
		/// save keeps.
		/// </summary>
		public static string EncryptObject<T>(T obj, string path)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			string xml;
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, obj);
				xml = writer.ToString();
			}

			string data = Encrypt(Encoding.UTF8.GetBytes(xml));

			string directory = Path.GetDirectoryName(path);
			if (string.IsNullOrEmpty(directory) == false)
				Directory.CreateDirectory(directory);

			File.WriteAllText(path, data);

			return data;
		}

		public static T DecryptObject<T>(string path)
		{
			return DecryptObjectFromString<T>(File.ReadAllText(path));
		}

		public static T DecryptObjectFromString<T>(string data)
		{
			string xml = Encoding.UTF8.GetString(Decrypt(data));

			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (StringReader reader = new StringReader(xml))
			{
				return (T)serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// base64 of a fresh IV followed by the AES-CBC ciphertext.
		/// </summary>
		private static string Encrypt(byte[] plain)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = GetSaveKey();
				aes.GenerateIV();

				byte[] cipher = aes.EncryptCbc(plain, aes.IV);

				byte[] result = new byte[aes.IV.Length + cipher.Length];
				Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
				Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);

				return Convert.ToBase64String(result);
			}
		}

		private static byte[] Decrypt(string data)
		{
			byte[] bytes = Convert.FromBase64String(data);

			using (Aes aes = Aes.Create())
			{
				aes.Key = GetSaveKey();

				int iv_length = aes.BlockSize / 8;
				byte[] iv = new byte[iv_length];
				Buffer.BlockCopy(bytes, 0, iv, 0, iv_length);

				return aes.DecryptCbc(new ReadOnlySpan<byte>(bytes, iv_length, bytes.Length - iv_length), iv);
			}
		}

		private static byte[] GetSaveKey()
		{
			if (save_key == null)
				save_key = Rfc2898DeriveBytes.Pbkdf2(save_passphrase, save_salt, save_key_iterations, HashAlgorithmName.SHA256, 32);

			return save_key;
		}
		#endregion
	}
}
