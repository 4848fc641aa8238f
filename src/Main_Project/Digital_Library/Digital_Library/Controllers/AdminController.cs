/*
 * Admin pages for maintaining users, books and categories stored through the
 * DataClasses1DataContext LINQ to SQL context. Every action first passes the OnAuthorization
 * check, which reads the Role that UserController.LogInValid put into the session. Each action
 * opens its own data context, reads form values from Request, applies an insert, update or delete
 * and calls SubmitChanges. It then redirects to a listing action such as MoreDetail, MoreBook or
 * ShowCategories, so the browser reloads the changed list. Edit flows come in pairs: UpdateUser1
 * and UpdateBook1 render a form for one row, and UpdateUser and UpdateBook save what that form
 * posts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.Linq;
using Digital_Library.Models;

namespace Digital_Library.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Runs before every action of this controller; setting Result replaces the action with a
        /// redirect to the User login page.
        /// </summary>
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            // A missing session value casts to null, which also differs from "Admin", so visitors
            // who have not logged in are redirected too.
            if ((String)Session["Role"] != "Admin")
            {
                filterContext.Result = RedirectToAction("LogIn", "User");
            }
        }
        // GET: Admin
        public ActionResult AdminIndex()
        {
            return View();
        }
        public ActionResult ShowProfile()
        {
            DataClasses1DataContext d = new DataClasses1DataContext();
            // The profile shown is always the user row with Id 1, not one tied to the session;
            // First throws if that row does not exist.
            int Id = 1;
            var Admin = d.Users.First(x => x.Id == Id);
            return View(Admin);
        }
        /// <summary>
        /// Copies the posted Email, Name, Password and Address onto the user with Id 1 and saves;
        /// the relative Redirect resolves to ShowProfile on this controller.
        /// </summary>
        public ActionResult Save()
        {
            String NewEm = Request["Email"];
            String NewN = Request["Name"];
            String NewPas = Request["Password"];
            String newAdd = Request["Address"];
            DataClasses1DataContext dblpd = new DataClasses1DataContext();
            var thisAdmin = dblpd.Users.First(x => x.Id == 1);
            thisAdmin.Name = NewN;
            thisAdmin.Email = NewEm;
            thisAdmin.Password = NewPas;
            thisAdmin.Address = newAdd;
            dblpd.SubmitChanges();
            return Redirect("ShowProfile");
        }
        /// <summary>
        /// Loads the row chosen by the Id route or query value for the edit view; First throws when
        /// no user has that Id.
        /// </summary>
        public ActionResult UpdateAdminProfile(Int32 Id)
        {
            DataClasses1DataContext d = new DataClasses1DataContext();
            var Admin = d.Users.First(x => x.Id == Id);
            return View(Admin);
        }
        public ActionResult MoreDetail()
        {
            DataClasses1DataContext d = new DataClasses1DataContext();
            var user1 = d.Users.ToList();
            // The whole list, admins included, goes to the view as soon as one row has Role
            // "User"; with no such row the "Index" view is rendered instead.
            foreach (var x in user1)
            {
                if (x.Role == "User")
                {
                    return View(user1);
                }
            }
                return View("Index");
        }
        /// <summary>
        /// Unlike MoreDetail, passes only the rows whose Role is "User"; an empty list is still
        /// rendered.
        /// </summary>
        public ActionResult UserDetail()
        {
            DataClasses1DataContext d = new DataClasses1DataContext();
            var user1 = d.Users.ToList();
            var readers = new List<User>();
            foreach (var x in user1)
            {
                if (x.Role == "User")
                {
                    readers.Add(x);
                }
            }
            return View(readers);
        }
        public ActionResult DeleteUser(int id)
        {
            // The bound id argument is replaced by the request's "Id" field; Int32.Parse throws if
            // that field is absent or not a whole number.
            id = Int32.Parse(Request["Id"]);
            DataClasses1DataContext d = new DataClasses1DataContext();
            var thisUser = d.Users.First(a => a.Id == id);
            d.Users.DeleteOnSubmit(thisUser);
            d.SubmitChanges();
            return RedirectToAction("MoreDetail","Admin");

        }
        public ActionResult UpdateUser1(Int32 Id)
        {
            DataClasses1DataContext d = new DataClasses1DataContext();
            var thisUser = d.Users.First(x => x.Id == Id);
            return View(thisUser);
        }
        public ActionResult UpdateUser()
        {
            int id = Int32.Parse(Request["Id"]);
            String Email = Request["Email"];
            String Name = Request["Name"];
            String password = Request["Password"];
            String address = Request["Address"];
            DataClasses1DataContext dblpd = new DataClasses1DataContext();
            // Single throws both when no row and when more than one row has this Id, so the update
            // only proceeds on exactly one match.
            var thisUser = dblpd.Users.Single(a => a.Id == id);
            thisUser.Name = Name;
            thisUser.Email = Email;
            thisUser.Password = password;
            thisUser.Address = address;
            dblpd.SubmitChanges();
            return RedirectToAction("MoreDetail","Admin");
        }
        public ActionResult AddUser(string email, string Name, string Password, string Address)
        {
            // The bound arguments are overwritten with the same-named Request values before use.
            email = Request["Email"];
            Name = Request["Name"];
            Password = Request["Password"];
            Address = Request["Address"];
            DataClasses1DataContext dbadd = new DataClasses1DataContext();
            User thisUser = new User();
            thisUser.Name = Name;
            thisUser.Email = email;
            thisUser.Password = Password;
            thisUser.Address = Address;
            // Accounts created here always get the "User" role; this action offers no way to
            // assign "Admin".
            thisUser.Role = "User";
            dbadd.Users.InsertOnSubmit(thisUser);
            dbadd.SubmitChanges();
            return RedirectToAction("UserDetail", "Admin");
        }
        public ActionResult BookDetail()
        {
            DataClasses1DataContext db = new DataClasses1DataContext();
            var bookDetail = db.Books.ToList();
            return View(bookDetail);
        }
        public ActionResult Books()
        {
            return View();
        }
        public ActionResult Categories()
        {
            return View();
        }
        public ActionResult CategoriesAdd()
        {
            // The posted name is inserted as given, without looking for an existing category of
            // the same name.
            string AddCategory = Request["AddCategory"];
            DataClasses1DataContext dbc = new DataClasses1DataContext();
            Category thisCategory = new Category();
            thisCategory.CategoryName = AddCategory;
            dbc.Categories.InsertOnSubmit(thisCategory);
            dbc.SubmitChanges();
            return RedirectToAction("ShowCategories");
        }
        public ActionResult ShowCategories()
        {
            DataClasses1DataContext db = new DataClasses1DataContext();
            var GetCategory = db.Categories.ToList();
            // The loop body returns on the first element, so any non-empty list renders the view
            // and an empty table redirects to Nothing.
            foreach (var x in GetCategory)
            {
                return View(GetCategory);
            }
            return RedirectToAction("Nothing","Admin");
        }
        public ActionResult CategoriesDelete(String name)
        {
            // Categories are matched by name, taken from the "Id" field; with duplicate names only
            // the first match is deleted, and First throws if none match.
            name = Request["Id"];
            DataClasses1DataContext db = new DataClasses1DataContext();
            var catDelete = db.Categories.First(a => a.CategoryName == name);
            db.Categories.DeleteOnSubmit(catDelete);
            db.SubmitChanges();
            return RedirectToAction("ShowCategories", "Admin");
        }
        public ActionResult Nothing()
        {
            return View();
        }
        public ActionResult Congrats()
        {
            return View();
        }
        public ActionResult BookAdd(string wn,string cn,string bn)
        {
            // Writer, category and book names come from WName, CName and BName; the category is
            // stored as plain text on the book row.
            wn = Request["WName"];
            cn = Request["CName"];
            bn = Request["BName"];
            DataClasses1DataContext dbba = new DataClasses1DataContext();
            Book thisBook = new Book();
            thisBook.BName = bn;
            thisBook.BWriter = wn;
            thisBook.CategoryName = cn;
            dbba.Books.InsertOnSubmit(thisBook);
            dbba.SubmitChanges();
            return RedirectToAction("Nothing","Admin");
        }
        public ActionResult SaveImage()
        {
            String ImageName = Request["Name"];
            // Every uploaded file is written to the same path built from the Name field, so with
            // several files each overwrites the last; GetFileName keeps only the last path
            // segment, e.g. "a/b" gives Files/b.jpg.
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var x = Request.Files[i];
                x.SaveAs(Server.MapPath("~/Files/"+ System.IO.Path.GetFileName(ImageName) +".jpg"));
            }
            return RedirectToAction("Congrats","Admin");
        }
        public ActionResult MoreBook()
        {
            DataClasses1DataContext d = new DataClasses1DataContext();
            var book1 = d.Books.ToList();
            // Same early-return pattern as ShowCategories: books present render the list, none
            // redirect to Nothing.
            foreach(var x in book1)
            {
                return View(book1);
            }
            return RedirectToAction("Nothing","Admin");
        }
        public ActionResult BookDelete(int id)
        {
            // As in DeleteUser, the parameter is replaced by the request's "Id" value, and First
            // throws if no book has that Id.
            id = Int32.Parse(Request["Id"]);
            DataClasses1DataContext d = new DataClasses1DataContext();
            var thisBook = d.Books.First(a => a.Id == id);
            d.Books.DeleteOnSubmit(thisBook);
            d.SubmitChanges();
            return RedirectToAction("MoreBook", "Admin");
        }
        public ActionResult UpdateBook1(Int32 Id)
        {
            DataClasses1DataContext d = new DataClasses1DataContext();
            var thisBook = d.Books.First(x => x.Id == Id);
            return View(thisBook);
        }
        public ActionResult UpdateBook(int id)
        {
            id = Int32.Parse(Request["Id"]);
            String book = Request["BName"];
            String cat = Request["CName"];
            String writer = Request["WName"];
            DataClasses1DataContext dblpd = new DataClasses1DataContext();
            // The posted Id selects the book; Single requires exactly one match before BName,
            // BWriter and CategoryName are overwritten.
            var thisBook = dblpd.Books.Single(a => a.Id == id);
            thisBook.BName = book;
            thisBook.BWriter = writer;
            thisBook.CategoryName = cat;
            dblpd.SubmitChanges();
            return RedirectToAction("MoreBook", "Admin");
        }
    }
}
