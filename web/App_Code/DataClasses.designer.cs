using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

[Database(Name="GeoTwitterData")]
public partial class DataClassesDataContext : System.Data.Linq.DataContext
{
    private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

    public DataClassesDataContext(string connection) :
        base(new SqlServerStandIn(connection), mappingSource)
    {
    }

    public System.Data.Linq.Table<Link> Links
    {
        get
        {
            return this.GetTable<Link>();
        }
    }

    public System.Data.Linq.Table<LastPosition> LastPositions
    {
        get
        {
            return this.GetTable<LastPosition>();
        }
    }

    public System.Data.Linq.Table<Reply> Replies
    {
        get
        {
            return this.GetTable<Reply>();
        }
    }
}

[Table(Name="Link")]
public partial class Link
{
    private int _ID;

    private string _lat;

    private string _lon;

    private System.DateTime _timestamp;

    [Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
    public int ID
    {
        get
        {
            return this._ID;
        }
        set
        {
            this._ID = value;
        }
    }

    [Column(Storage="_lat", DbType="NVarChar(50)")]
    public string lat
    {
        get
        {
            return this._lat;
        }
        set
        {
            this._lat = value;
        }
    }

    [Column(Storage="_lon", DbType="NVarChar(50)")]
    public string lon
    {
        get
        {
            return this._lon;
        }
        set
        {
            this._lon = value;
        }
    }

    [Column(Storage="_timestamp", DbType="DateTime NOT NULL")]
    public System.DateTime timestamp
    {
        get
        {
            return this._timestamp;
        }
        set
        {
            this._timestamp = value;
        }
    }
}

[Table(Name="LastPosition")]
public partial class LastPosition
{
    private int _ID;

    private string _lat;

    private string _lon;

    private string _Text;

    private System.DateTime _timestamp;

    private string _UserName;

    private string _UserImage;

    private string _UserID;

    [Column(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
    public int ID
    {
        get
        {
            return this._ID;
        }
        set
        {
            this._ID = value;
        }
    }

    [Column(Storage="_lat", DbType="NVarChar(50)")]
    public string lat
    {
        get
        {
            return this._lat;
        }
        set
        {
            this._lat = value;
        }
    }

    [Column(Storage="_lon", DbType="NVarChar(50)")]
    public string lon
    {
        get
        {
            return this._lon;
        }
        set
        {
            this._lon = value;
        }
    }

    [Column(Storage="_Text", DbType="NVarChar(500)")]
    public string Text
    {
        get
        {
            return this._Text;
        }
        set
        {
            this._Text = value;
        }
    }

    [Column(Storage="_timestamp", DbType="DateTime NOT NULL")]
    public System.DateTime timestamp
    {
        get
        {
            return this._timestamp;
        }
        set
        {
            this._timestamp = value;
        }
    }

    [Column(Storage="_UserName", DbType="NVarChar(50)")]
    public string UserName
    {
        get
        {
            return this._UserName;
        }
        set
        {
            this._UserName = value;
        }
    }

    [Column(Storage="_UserImage", DbType="NVarChar(500)")]
    public string UserImage
    {
        get
        {
            return this._UserImage;
        }
        set
        {
            this._UserImage = value;
        }
    }

    [Column(Storage="_UserID", DbType="NVarChar(50)")]
    public string UserID
    {
        get
        {
            return this._UserID;
        }
        set
        {
            this._UserID = value;
        }
    }
}

// ID is the id of the status that made the reply, so each status is stored once.
[Table(Name="Reply")]
public partial class Reply
{
    private int _ID;

    private string _UserName;

    [Column(Storage="_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
    public int ID
    {
        get
        {
            return this._ID;
        }
        set
        {
            this._ID = value;
        }
    }

    [Column(Storage="_UserName", DbType="NVarChar(50)")]
    public string UserName
    {
        get
        {
            return this._UserName;
        }
        set
        {
            this._UserName = value;
        }
    }
}
