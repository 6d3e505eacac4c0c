// Stands in for the CAD host's drawing database (Autodesk.AutoCAD.DatabaseServices): object ids, entities, transactions.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public struct ObjectId : IEquatable<ObjectId>
    {
        readonly long m_value;
        public ObjectId(long value) { m_value = value; }
        public static readonly ObjectId Null = new ObjectId(0);
        public bool IsNull { get { return m_value == 0; } }
        public long OldIdPtr { get { return m_value; } }
        public bool Equals(ObjectId other) { return m_value == other.m_value; }
        public override bool Equals(object obj) { return obj is ObjectId && Equals((ObjectId)obj); }
        public override int GetHashCode() { return m_value.GetHashCode(); }
        public static bool operator ==(ObjectId a, ObjectId b) { return a.m_value == b.m_value; }
        public static bool operator !=(ObjectId a, ObjectId b) { return a.m_value != b.m_value; }
        public override string ToString() { return "(" + m_value + ")"; }
    }

    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

    public abstract class DBObject : IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        public Database Database { get; internal set; }
        public virtual void Dispose() { }
    }

    /// <summary>A drawn object: the stand-in keeps its extents and highlight state.</summary>
    public class Entity : DBObject
    {
        public Extents3d GeometricExtents { get; set; }
        public bool Highlighted { get; private set; }
        public void Highlight() { Highlighted = true; }
        public void Unhighlight() { Highlighted = false; }
        public void SetGlow(bool on) { }
    }

    public class Database : IDisposable
    {
        readonly Dictionary<ObjectId, DBObject> m_objects = new Dictionary<ObjectId, DBObject>();
        long m_next = 1;
        public ObjectId Add(DBObject obj)
        {
            obj.ObjectId = new ObjectId(m_next++);
            obj.Database = this;
            m_objects.Add(obj.ObjectId, obj);
            return obj.ObjectId;
        }
        public void Erase(ObjectId id) { m_objects.Remove(id); }
        public IEnumerable<DBObject> Objects { get { return m_objects.Values; } }
        internal DBObject Get(ObjectId id)
        {
            DBObject o;
            if (!m_objects.TryGetValue(id, out o))
                throw new InvalidOperationException("eInvalidObjectId " + id);
            return o;
        }
        public TransactionManager TransactionManager { get { return new TransactionManager(this); } }
        public void Dispose() { }
    }

    public class TransactionManager
    {
        readonly Database m_db;
        internal TransactionManager(Database db) { m_db = db; }
        public Transaction StartTransaction() { return new Transaction(m_db); }
    }

    public class Transaction : IDisposable
    {
        readonly Database m_db;
        internal Transaction(Database db) { m_db = db; }
        /// <summary>
        /// The open mode is ignored here and the stored object is returned; AutoCAD opens it for
        /// read or write as asked and refuses an erased object.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) { return m_db.Get(id); }
        public void Commit() { }
        /// <summary>
        /// Commit and Dispose do nothing in this stub; in AutoCAD, disposing a transaction that was
        /// not committed aborts it and undoes its changes.
        /// </summary>
        public void Dispose() { }
    }

    public static class HostApplicationServices
    {
        static Database s_db;
        public static Database WorkingDatabase
        {
            get { return s_db ?? (s_db = new Database()); }
            set { s_db = value; }
        }
    }
}
