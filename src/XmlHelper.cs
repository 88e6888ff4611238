/*
 * Reads and writes objects of type T as XML files with XmlSerializer. ReadData looks for the file
 * under the persistent data path. When the file is absent, it first copies a text resource of the
 * same name from the AD folder to that path, then deserializes the copy.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

public class XmlHelper<T>
{

    public static readonly string basePath = Application.persistentDataPath;

    #region 序列化
    /// <summary>  
    /// XML序列化
    /// </summary>  
    /// <param name="pObject">要序列化的类的实例</param>  
    /// <param name="pXmlizedFile">序列化到的文件</param>    
    public void SerializeObject(T pObject, string pXmlizedFile)
    {
        XmlSerializer xs = new XmlSerializer(typeof(T));
        // FileMode.Create overwrites any existing file at this path.
        FileStream fs = new FileStream(pXmlizedFile, FileMode.Create);
        xs.Serialize(fs, pObject);
        fs.Close();
    }
    #endregion

    #region 反序列化
    public T DeserializeObject(string pXmlizedFile)
    {
        XmlSerializer xs = new XmlSerializer(typeof(T));
        // FileMode.Open throws when the file is missing, and the finally block closes the stream
        // even when deserialization throws.
        FileStream fs = new FileStream(pXmlizedFile, FileMode.Open);
        try
        {
            return (T)xs.Deserialize(fs);
        }
        finally
        {
            fs.Close();
        }
    }
    #endregion

    /// <summary>  
    /// 从XML文件中读取数据
    /// </summary>  
    /// <param name="_fileNameEx">要读取的文件名</param>  
    public T ReadData(string _fileNameEx)
    {
        string url = XmlHelper<T>.basePath + "//" + _fileNameEx;
        FileInfo fi = new FileInfo(url);
        // When the file is absent, the resource path drops the extension, so settings.xml loads
        // AD/settings, and a name with no dot makes LastIndexOf return -1 and Substring throw.
        if (fi.Exists)
        {
            return DeserializeObject(url);
        }
        else
        {
            /// 获取文件名
            string _fileName = _fileNameEx.Substring(0, _fileNameEx.LastIndexOf("."));
            /// 读取资源文件
            /// 注意 文件的类型必须为.xml.txt
            UnityEngine.Object _textAsset = Resources.Load<UnityEngine.Object>("AD/" + _fileName);
            /// 写入文件
            FileStream _stream = System.IO.File.OpenWrite(url);
            try
            {
                // Writes the resource's text as UTF-8 bytes, so the new copy is then deserialized
                // from disk just like a file that already existed.
                byte[] _bytes = new UTF8Encoding(true).GetBytes(_textAsset.ToString());
                _stream.Write(_bytes, 0, _bytes.Length);
            }
            finally
            {
                if (_stream != null) _stream.Dispose();
            }
            /// 返回读取文件生成的对象实例
            return DeserializeObject(url);
        }
    }

}
