/*
 * Serializable key/value pairs that TextDataController reads from JSON into its localized text
 * dictionary.
 */
using System;

[Serializable]
public class GameTextData
{
	public TextItem[] data;
}

[Serializable]
public class TextItem
{
	public string key;
	public string value;
}
