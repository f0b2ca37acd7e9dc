/*
 * Loads CSV text assets into caller-supplied lists or dictionaries, building one row object of
 * type T for each usable line. Each loader fetches the asset through ResourcesManager, splits it
 * with Utility.ConvertCSV and skips rows rejected by isUsableCsvData. It then builds T through its
 * string[] constructor found by reflection, runs InitText when a text dictionary is given, and
 * adds the object to the target through reflected Add, ContainsKey and Remove calls. Because the
 * target is typed as object, createList can build a List of a runtime type to pass in. A missing
 * asset returns silently and leaves the target unchanged.
 */
using Cute;

namespace Wizard
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using UnityEngine;
	using static Cute.Toolbox;

	/// <summary>
	/// コンフィグCSVデータ読み込み
	/// </summary>
	public class ZenvalorLoadCsvData
	{
		/// <summary>
		/// Created lazily in GetInst. The class holds no other state, so the single instance only
		/// groups the loaders.
		/// </summary>
		static ZenvalorLoadCsvData m_Inst = null;
		private ZenvalorLoadCsvData()
		{
		}

		/// <summary>
		/// インスタンスの取得
		/// </summary>
		/// <returns></returns>
		public static ZenvalorLoadCsvData GetInst()
		{
			if (m_Inst == null) {
				m_Inst = new ZenvalorLoadCsvData();
			}

			return m_Inst;
		}

        /// <summary>
        /// CSV中にデータをあるかを判別する
        /// </summary>
        /// <param name="Csv">CSVを解析した文字列配列</param>
        /// <returns>true : 利用可能 / false : 利用不可</returns>
        public bool isUsableCsvData(string[] Csv)
        {
			// A row is usable when it has at least one cell and its first cell is non-empty and
			// does not start with '#'. Example: {"#id","name"} is rejected as a comment row,
			// {"12","x"} is accepted and {"","x"} is rejected.
			bool bRet = false;

            if (Csv != null && Csv.Length != 0) {

	            string strWord = Csv[0];

	            if(strWord.CompareTo("") != 0 && strWord[0] != '#') {
	                bRet = true;
	            }
            }

            return bRet;
        }

		/// <summary>
		/// id Key形式のデータの初期化を行う。
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="fileName">CSVファイル名</param>
		/// <param name="dict">格納するDictioanary</param>
		/// <param name="KeyPerpertyName">Keyを規定するプロパティ・フィールド名</param>
		/// <param name="txtDic">ハードコードしておきたいテキスト情報格納用Dictioanary</param>
		public void StartToLoadDict<T>(string fileName, object dict, string KeyPerpertyName, IDictionary<string, string> txtDic = null) where T : class
		{
			// An empty key name returns before anything is loaded.
			if (KeyPerpertyName == "") {
				return;
			}

			TextAsset csv = ResourcesManager.LoadObject(fileName, true) as TextAsset;

			if (csv == null) {
				return;
			}

			var templist = Utility.ConvertCSV(csv.ToString());

			foreach (ArrayList row in templist) {
				string[] Csv = (string[])row.ToArray(typeof(string));

				if (Csv != null && isUsableCsvData(Csv)) {
					// T must have a public constructor taking string[], or Invoke is reached with
					// no constructor and throws. A constructor that throws on a bad row stops the
					// whole load, and rows already added stay in the target.
					object csvObj = typeof(T).GetConstructor(new Type[] { typeof(System.String[]) }).Invoke(new object[] { Csv });

					// InitText runs only when a text dictionary is passed, and it is found and
					// called by name through reflection.
					if (txtDic != null && csvObj.GetType().GetMember("InitText", BindingFlags.InvokeMethod) != null) {
						csvObj.GetType().InvokeMember("InitText", BindingFlags.InvokeMethod, null, csvObj, new object[]{txtDic});
					}

					// 初期化後、Keyを生成して、辞書に記述する
					object keyObj = null;

					// The key is read from a public property of that name first, then from a
					// public field. If neither exists or the value is null, the row is built but
					// not stored.
					PropertyInfo keyPro = csvObj.GetType().GetProperty(KeyPerpertyName);

					if (keyPro != null) {
						keyObj = keyPro.GetValue(csvObj, null);
					}
					else {
						FieldInfo keyField = csvObj.GetType().GetField(KeyPerpertyName);

						if (keyField != null) {

							keyObj = keyField.GetValue(csvObj);
						}
					}

					if (keyObj != null) {
						// An existing key is removed before Add, so with duplicate keys the last
						// row in the file wins instead of Add throwing.
						if ((bool)dict.GetType().InvokeMember("ContainsKey", BindingFlags.InvokeMethod, null, dict, new object[]{keyObj})) {
							dict.GetType().InvokeMember("Remove", BindingFlags.InvokeMethod, null, dict, new object[]{keyObj});
						}

						dict.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, dict, new object[]{keyObj, csvObj});
					}
				}
			}
		}

		/// <summary>
		/// コンフィグの汎用读取
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="list"></param>
		/// <param name="txtDic"></param>
		public void StatToLoadCommonList<T>(string fileName, object list, IDictionary<string, string> txtDic = null) where T : class
		{
			// Rows are appended in file order with no key or duplicate check.
			TextAsset csv = ResourcesManager.LoadObject(fileName, true) as TextAsset;

			if (csv == null) {
				return;
			}

			var templist = Utility.ConvertCSV(csv.ToString());

			// 辞書に登録する
			foreach (ArrayList row in templist) {
				string[] Csv = (string[])row.ToArray(typeof(string));

				if (Csv != null && isUsableCsvData(Csv)) {
					object csvObj = typeof(T).GetConstructor(new Type[] { typeof(System.String[]) }).Invoke(new object[] { Csv });

					if (txtDic != null && csvObj.GetType().GetMember("InitText", BindingFlags.InvokeMethod) != null) {
						csvObj.GetType().InvokeMember("InitText", BindingFlags.InvokeMethod, null, csvObj, new object[]{txtDic});
					}
					list.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, list, new object[]{csvObj});
				}
			}
		}

		/// <summary>
		/// コンフィグが汎用読取（IDキー形式）
		/// </summary>
		public void StartToLoadCommonDict<T>(string fileName, object dict, IDictionary<string, string> txtDic = null) where T : class
		{
			// Works like StartToLoadDict with the key fixed to a member named id; rows whose type
			// has no id property or field are dropped.
			TextAsset csv = ResourcesManager.LoadObject(fileName, true) as TextAsset;

			if (csv == null) {
				return;
			}

			var templist = Utility.ConvertCSV(csv.ToString());

			// 辞書に登録する
			foreach (ArrayList row in templist) {
				string[] Csv = (string[])row.ToArray(typeof(string));

				if (Csv != null && isUsableCsvData(Csv)) {
					object csvObj = typeof(T).GetConstructor(new Type[] { typeof(System.String[]) }).Invoke(new object[] { Csv });

					if (txtDic != null && csvObj.GetType().GetMember("InitText", BindingFlags.InvokeMethod) != null) {
						csvObj.GetType().InvokeMember("InitText", BindingFlags.InvokeMethod, null, csvObj, new object[]{txtDic});
					}

					// IDの取得を試みる
					object keyObj = null;

					PropertyInfo keyPro = csvObj.GetType().GetProperty("id");

					if (keyPro != null) {
						keyObj = keyPro.GetValue(csvObj, null);
					}
					else {
						FieldInfo keyField = csvObj.GetType().GetField("id");

						if (keyField != null) {

							keyObj = keyField.GetValue(csvObj);
						}
					}

					if (keyObj != null) {
						if ((bool)dict.GetType().InvokeMember("ContainsKey", BindingFlags.InvokeMethod, null, dict, new object[]{keyObj})) {
							dict.GetType().InvokeMember("Remove", BindingFlags.InvokeMethod, null, dict, new object[]{keyObj});
						}

						dict.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, dict, new object[]{keyObj, csvObj});
					}
				}
			}

			csv = null;
		}

		/// <summary>
		/// リストオブジェクトを作る
		/// </summary>
		/// <returns></returns>
		public static object createList(Type type)
		{
			// Example: createList(typeof(ZenvalorSkinData)) returns a new empty
			// List<ZenvalorSkinData> as object, ready to pass to StatToLoadCommonList.
			return Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
		}
	}
}
