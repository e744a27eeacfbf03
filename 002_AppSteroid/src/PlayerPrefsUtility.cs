using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// PlayerPrefs にリストを保存する
/// A list is kept in one string, its items joined by a tab (DateTime in round-trip format). An
/// empty string reads back as an empty list.
/// </summary>
public static class PlayerPrefsUtility
{
	private const char SEPARATOR = '\t';

	public static List<T> LoadList<T>( string _key )
	{
		List<T> list = new List<T>();
		string data = PlayerPrefs.GetString( _key, string.Empty );
		if( string.IsNullOrEmpty( data ) )
		{
			return list;
		}
		foreach( string item in data.Split( SEPARATOR ) )
		{
			if( typeof(T) == typeof(DateTime) )
			{
				list.Add( (T)(object)DateTime.Parse( item, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind ) );
			}
			else
			{
				list.Add( (T)Convert.ChangeType( item, typeof(T), CultureInfo.InvariantCulture ) );
			}
		}
		return list;
	}

	public static void SaveList<T>( string _key, List<T> _list )
	{
		string[] items = new string[_list.Count];
		for( int i = 0; i < _list.Count; i++ )
		{
			object item = _list[i];
			items[i] = item is DateTime ? ( (DateTime)item ).ToString( "o", CultureInfo.InvariantCulture ) : Convert.ToString( item, CultureInfo.InvariantCulture );
		}
		PlayerPrefs.SetString( _key, string.Join( SEPARATOR.ToString(), items ) );
		PlayerPrefs.Save();
	}
}
