/*
 * Public pages of the library plus sign-up and login. SignUpValid adds a new account with Role
 * "User" unless one already has the same name and password. LogInValid matches name and password
 * against every stored user and puts that user's Role in Session["Role"], which AdminController
 * checks before each admin action. Most other actions only render their views; Collection passes
 * the full book list.
 */
using Digital_Library.Models;
using System;
using System.Data.Linq;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Digital_Library.Controllers
{
    public class UserController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult AboutUs()
        {
            return View();
        }
        public ActionResult ContactUs()
        {
            return View();
        }
        public ActionResult Collection()
        {
            DataClasses1DataContext d = new DataClasses1DataContext();
            var bookDetail = d.Books.ToList();


            return View(bookDetail);
        }
        public ActionResult Services()
        {
            return View();
        }
        public ActionResult News()
        {
            return View();
        }
        public ActionResult LogIn()
        {
            return View();
        }
        public ActionResult SignUp()
        {
            return View();
        }
        public ActionResult SignUpValid(string Name, string Password, string Email, string Address)
        {
            DataClasses1DataContext dd = new DataClasses1DataContext();
            User user = new User();
            user.Name = Request["Name"];
            user.Password = Request["Password"];
            user.Email = Request["Email"];
            user.Address = Request["Address"];
            user.Role = "User";

            // Loads all users into memory and sets count to 1 when any row matches both name and
            // password; only the exact pair counts, so a reused name with a different password is
            // accepted.
            var UsersTable = dd.Users.ToList();
            Int32 count = 0;
            foreach (var x in UsersTable)
            {
                if (x.Name == user.Name && x.Password == user.Password)
                {
                    count = 1;
                }
            }
            // A new pair is inserted and leads to SignUp2; a duplicate pair leads to SignUp4
            // without saving.
            if (count == 0)
            {
                dd.Users.InsertOnSubmit(user);
                dd.SubmitChanges();
                return RedirectToAction("SignUp2","User");
            }
            return RedirectToAction("SignUp4", "User");
        }
        public ActionResult LogInValid()
        {
            DataClasses1DataContext dd = new DataClasses1DataContext();
            var UsersTable = dd.Users.ToList();
            // The first row whose name and password both match wins; the comparison is
            // case-sensitive string equality.
            foreach (var x in UsersTable)
            {
                if (x.Name == Request["Name"] && x.Password == Request["Password"])
                {
                    Session["Role"] = x.Role;
                    if (x.Role == "Admin")
                    {
                        // Admins go to the admin home page; any other role, including "User", goes
                        // to this controller's ShowProfile.
                        return RedirectToAction("AdminIndex", "Admin");
                    }
                    return RedirectToAction("ShowProfile", "User");
                }
            }
            // With no match the visitor returns to the login form, and Session["Role"] keeps
            // whatever value it already had.
            return RedirectToAction("LogIn", "User");
        }
        public ActionResult SignUp2()
        {
            return View();
        }
        public ActionResult SignUp4()
        {
            return View();
        }
        public ActionResult ShowProfile() {
            return View();
        }
        public ActionResult DownloadBook()
        {
            return View();
        }
    }
}
