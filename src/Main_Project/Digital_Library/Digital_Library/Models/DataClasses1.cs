/*
 * Maps the Users, Books and Categories tables to LINQ to SQL entity classes and exposes them
 * through one DataContext. The context opens its connection from the LibraryConnectionString
 * config entry. Queries against these tables are translated to SQL and sent through
 * SqlServerConnection.
 */
using System.Configuration;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Digital_Library.Models
{
    public class DataClasses1DataContext : DataContext
    {
        /// <summary>
        /// Throws NullReferenceException if the config has no LibraryConnectionString entry, since
        /// the ConfigurationManager indexer returns null for a missing name.
        /// </summary>
        public DataClasses1DataContext()
            : base(new SqlServerConnection(ConfigurationManager.ConnectionStrings["LibraryConnectionString"].ConnectionString))
        {
        }
        public Table<User> Users { get { return GetTable<User>(); } }
        public Table<Book> Books { get { return GetTable<Book>(); } }
        public Table<Category> Categories { get { return GetTable<Category>(); } }
    }

    [Table(Name = "Users")]
    public class User
    {
        /// <summary>
        /// The database assigns Id on insert, and LINQ to SQL reads it back into the object after
        /// SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string Name { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string Password { get; set; }
        [Column] public string Address { get; set; }
        [Column] public string Role { get; set; }
    }

    [Table(Name = "Books")]
    public class Book
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string BName { get; set; }
        [Column] public string BWriter { get; set; }
        /// <summary>
        /// A book refers to its category only by matching name text; no association attribute
        /// enforces the link.
        /// </summary>
        [Column] public string CategoryName { get; set; }
    }

    [Table(Name = "Categories")]
    public class Category
    {
        /// <summary>
        /// The name itself is the key, so two categories cannot share a name, and the key is
        /// supplied by the caller rather than generated.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string CategoryName { get; set; }
    }
}
