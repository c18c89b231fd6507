/*
 * Static front end over one shared CacheStore held in a static field: every method forwards to
 * that store, so a later SetStore redirects all calls. The Load overloads fill in missing
 * arguments with the class defaults and chain down to the six-argument Load. The default key is
 * read once from StringTable when the class is initialised, and the default enabled flag starts
 * false; nothing in this class changes either of them.
 */
using System;

sealed class PageCache{
	static CacheStore store=new CacheStore();
	static String defaultKey=StringTable.Get(-1510095724);
	static bool defaultEnabled=false;
	
	
	public static Page Load(string name,string key,bool enabled,float scale,int size,RgbColor color){
        return store.Load(name,key,enabled,scale,size,color);
    }
    
	public static Page Load(string name,string key,bool enabled,float scale,int size,RgbColor color,bool refresh){
        return store.Load(name,key,enabled,scale,size,color,refresh);
    }

    /// <summary>
    /// Pushes the class defaults into the store on every call before loading, so an attribute-based
    /// load gets the current defaultKey and defaultEnabled rather than whatever the store held
    /// before.
    /// </summary>
    public static Page Load(AttributeMap attributes){
        store.SetDefaultEnabled(defaultEnabled);
		store.SetDefaultKey(defaultKey);
		return store.Load(attributes);
    }
    
	/// <summary>
	/// Each shorter overload passes -1 for a missing scale or size, null for a missing color,
	/// defaultEnabled for enabled and defaultKey for key. For example, Load("a") becomes Load("a",
	/// defaultKey, false, -1, -1, null).
	/// </summary>
	public static Page Load(string name,string key,bool enabled,float scale,int size){
        return Load(name,key,enabled,scale,size,null);    
    }
    
    public static Page Load(string name,string key,bool enabled,float scale){
        return Load(name,key,enabled,scale,-1,null);
    }
    
    public static Page Load(string name,string key,bool enabled){
        return Load(name,key,enabled,-1,-1,null);    
    }

	public static Page Load(string name,string key,float scale,int size,RgbColor color){
		return Load(name,key,defaultEnabled,scale,size,color);
	}
	
    public static Page Load(string name,string key,float scale,int size){
        return Load(name,key,defaultEnabled,scale,size,null);    
    }
    
    public static Page Load(string name,string key,float scale){
        return Load(name,key,defaultEnabled,scale,-1,null);    
    }
    
    public static Page Load(string name,string key){
        return Load(name,key,defaultEnabled,-1,-1,null);
    }
	
    public static Page Load(string name,float scale,int size,RgbColor color){
        return Load(name,defaultKey,defaultEnabled,scale,size,color);
    }

    public static Page Load(string name,float scale,RgbColor color){
        return Load(name,defaultKey,defaultEnabled,scale,-1,color);
    }
    
    public static Page Load(string name,float scale,int size){
        return Load(name,defaultKey,defaultEnabled,scale,size,null);
    }

    public static Page Load(string name,float scale){
        return Load(name,defaultKey,defaultEnabled,scale,-1,null);
    }

    public static Page Load(string name){
        return Load(name,defaultKey,defaultEnabled,-1,-1,null);
    }
	
	public void Save(string name,string key,string value){
		store.Save(name,key,value);
    }
	
	/// <summary>
	/// Reads a name and a key from the attributes under two StringTable lookups and passes both to
	/// store.Store.
	/// </summary>
	public static void SaveFromRequest(AttributeMap attributes){
        string name=null;
        String key=null;
        name=attributes.Get(StringTable.Get(-1510208145));
        key=attributes.Get(StringTable.Get(-1510208358));

		store.Store(name,key);
    }

    /// <summary>
    /// Passes a null key to the two-argument Store.
    /// </summary>
    public static void Store(string name){
        Store(name,null);
    }
    
    public static void Store(string name,string key){
        store.Store(name,key);
    }

    public static int GetLength(string name){
        return store.GetLength(name);
    }
	
	public static int Touch(string name,bool flag){
        return store.Touch(name,flag);	
    }

    public static int Count(){
        return store.Count();
    }
    
    public static System.Collections.ICollection Keys(){
    	return store.Keys();
    }
    
    public static System.Collections.ICollection Values(){
    	return store.Values();
    }
    
    
    public static bool Exists(string name){
        return store.Exists(name);
    }
    
    /// <summary>
    /// Performs the same store.Exists check as Exists.
    /// </summary>
    public static bool Contains(string name){
        return store.Exists(name);
    }
	
	public static string GetDefaultKey(){
		return defaultKey;
	}
    
    public static bool GetDefaultEnabled(){
        return defaultEnabled;
    }
    
    public static CacheStore GetStore(){
    	return store;
    }

	/// <summary>
	/// Throws ArgumentNullException for null and keeps the current store. Otherwise every later
	/// static call uses the new store.
	/// </summary>
	public static void SetStore(CacheStore value){
		if(value==null){
			throw new ArgumentNullException(StringTable.Get(-1510208362));
		}
		store=value;
	}
}
