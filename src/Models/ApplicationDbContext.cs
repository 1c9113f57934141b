/*
 * Entity Framework context over the DefaultConnection database that exposes the shop's tables as
 * DbSets. The schema is built by CreateDatabase from a SQL script, not by EF.
 */
using System.Data.Entity;
using System.IO;
using System.Linq;
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Areas.Property.Data.ShoppingCart;

namespace QuateVio.Models
{
    public class ApplicationDbContext : DbContext
    {
        static ApplicationDbContext()
        {
            // the SQLite provider can't create a database: App_Data/schema.sql does (CreateDatabase)
            Database.SetInitializer<ApplicationDbContext>(null);
        }

        public ApplicationDbContext()
            : base("DefaultConnection")
        {
        }

        public static ApplicationDbContext Create()
        {
            return new ApplicationDbContext();
        }

        public static void CreateDatabase(string schemaFile)
        {
            using (var dbContext = Create())
            {
                // SQLite's count(*) comes back as a 64-bit integer, hence SqlQuery<long>. The
                // script runs only when no schema object named Products exists in sqlite_master,
                // so repeat calls do nothing once it has run.
                if (dbContext.Database.SqlQuery<long>("SELECT count(*) FROM sqlite_master WHERE name = 'Products'").Single() == 0)
                    dbContext.Database.ExecuteSqlCommand(File.ReadAllText(schemaFile));
            }
        }

        public DbSet<Brand> Brands { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<ProductImage> ProductImages { get; set; }
        public DbSet<ProductVariation> ProductVariations { get; set; }
        public DbSet<Unit> Units { get; set; }
        public DbSet<Cart> Carts { get; set; }
        public DbSet<CartItem> CartItems { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<OrderDetail> OrderDetails { get; set; }
        public DbSet<UserAddress> UserAddress { get; set; }
    }
}
