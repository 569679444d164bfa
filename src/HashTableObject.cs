/*
 * Keeps the saved accounts in a static OrderedDictionary keyed by login and mirrors it to hash.dat
 * in the current directory using BinaryFormatter. Every public method except update and removeAll
 * calls read first, which reloads the whole dictionary from disk. Each method that changes the
 * data then calls save, which rewrites the file in full. Loading goes through AccountBinder, which
 * refuses any type outside a fixed list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


class HashTableObject
{
    /// <summary>
    /// Keeps insertion order, so accounts come back in the order they were added.
    /// </summary>
    private static OrderedDictionary hashAccountObject;

    private class AccountBinder : SerializationBinder
    {
        private static readonly string[] allowedTypes =
        {
            "System.Collections.Specialized.OrderedDictionary",
            "System.Collections.DictionaryEntry",
            "AccountObject",
            "System.Object",
            "System.String",
            "System.Byte",
            "System.Boolean",
            "System.Int32"
        };

        /// <summary>
        /// A trailing array marker is stripped before the check, so "System.Byte[]" is judged as
        /// "System.Byte". Returning null for an accepted name lets the formatter load that type the
        /// usual way.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            string baseName = typeName.EndsWith("[]") ? typeName.Substring(0, typeName.Length - 2) : typeName;
            if (Array.IndexOf(allowedTypes, baseName) < 0)
                throw new SerializationException("Unexpected type in account file: " + typeName);
            return null;
        }
    }
    
    /// <summary>
    /// Returns true when the login is new and has been added. For an existing login it updates the
    /// entry, keeps the entry's enable flag, and returns false. In both cases the file is
    /// rewritten.
    /// </summary>
    public static bool insert(String login, String name, String broker, byte[] password, String pin, String url, String type, String accountId, string message)
    {
        read();
        if (hashAccountObject == null)
        {
            hashAccountObject = new OrderedDictionary();
        }
        if (!hashAccountObject.Contains(login))
        {
           
            hashAccountObject.Add(login, new AccountObject(name, broker, password, pin, url,  type, accountId,message));
           
            save();
            return true;
        }
        else
        {
            
            update( login,  name,  broker,  password,  pin,  url,  type,  accountId, message);
          
            save();
            return false;
        }
    }

    /// <summary>
    /// Does not call read, so it works on whatever is in memory. An unknown login is ignored, and
    /// this method does not save.
    /// </summary>
    public static void update(String login, String name, String broker, byte[] password, String pin, String url, String type, String accountId, string message)
    {
        if (hashAccountObject.Contains(login))
        {

            ((AccountObject)hashAccountObject[login]).Update(name, broker, password, pin, url, type, accountId, ((AccountObject)hashAccountObject[login]).getEnable(),message);
           
        }
    }
    private static void save()
    {
        if (hashAccountObject == null)
        {
            hashAccountObject = new OrderedDictionary();
        }

        // FileMode.Create truncates any existing file, so after a save the file holds exactly the
        // current dictionary.
        FileStream stream = new FileStream(System.Environment.CurrentDirectory + @"\hash.dat", FileMode.Create, FileAccess.Write);
       
        try
        {
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Serialize(stream, hashAccountObject);
        }
        finally
        {
            stream.Close();
        }
     
    }

    private static void read()
    {
        try
        {
            FileStream stream = new FileStream(System.Environment.CurrentDirectory + @"\hash.dat", FileMode.Open);
            // The whole file is copied into memory and the stream closed before deserializing, so
            // the save below can reopen the file for writing.
            byte[] buffer = new byte[(int)stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            BinaryFormatter bformatter = new BinaryFormatter();
            bformatter.Binder = new AccountBinder();
            MemoryStream memStream = new MemoryStream(buffer);
            hashAccountObject = (OrderedDictionary)bformatter.Deserialize(memStream);
            save();
        }
        catch (FileNotFoundException)
        {
            // A missing file is created from the current dictionary, which is empty on first use.
            save();
        }
        catch (Exception e)
        {
            // A damaged or locked file is not written over; the accounts read before stay in use.
            Logger.error("HashTableObject - " + e.Message);
            if (hashAccountObject == null)
                hashAccountObject = new OrderedDictionary();
        }
    }

    public static object getObject(String login)
    {
        read();
        // OrderedDictionary returns null for an unknown login rather than throwing.
        return hashAccountObject[login];
    }

    public static OrderedDictionary getHash()
    {
        read();
        return hashAccountObject;
    }

    public static OrderedDictionary getHashAccountObject()
    {
        read();
        if (hashAccountObject == null)
        {
            hashAccountObject = new OrderedDictionary();
        }
        return hashAccountObject;
    }



    /// <summary>
    /// Does not read first; the file is replaced by an empty dictionary.
    /// </summary>
    public static void removeAll()
    {
        hashAccountObject = new OrderedDictionary();
        save();
         
    }

        

    public static void removeByName(String login)
    {
        read();
            if (hashAccountObject.Contains(login))
            {
                hashAccountObject.Remove(login);
            
            }
       
        save();
    }

    /// <summary>
    /// An unknown login leaves the data unchanged, but the file is still rewritten.
    /// </summary>
    public static void updateEnable(String login, bool enable)
    {
        read();
       
            if (hashAccountObject.Contains(login))
            {
                ((AccountObject)hashAccountObject[login]).setEnable(enable);
            }
        
        save();
    }
}
