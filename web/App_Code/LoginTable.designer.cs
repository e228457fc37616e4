using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

[Database(Name="GeoTwitterData")]
public partial class LoginTableDataContext : System.Data.Linq.DataContext
{
    private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

    public LoginTableDataContext(string connection) :
        base(new SqlServerStandIn(connection), mappingSource)
    {
    }

    public System.Data.Linq.Table<SignTable> SignTables
    {
        get
        {
            return this.GetTable<SignTable>();
        }
    }
}

[Table(Name="SignTable")]
public partial class SignTable
{
    private int _ID;

    private string _username;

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

    [Column(Storage="_username", DbType="NVarChar(50)")]
    public string username
    {
        get
        {
            return this._username;
        }
        set
        {
            this._username = value;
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
