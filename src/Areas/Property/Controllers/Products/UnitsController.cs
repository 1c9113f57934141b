/*
 * Lists, creates, edits and deletes Unit records for admins through one Entity Framework context
 * per controller. Creation happens on the Index page. A failed Create stores the rejected unit and
 * its ViewData in TempData and redirects, and Index reads both back so the form reappears with the
 * entered values and validation errors. Edit and Delete find units by their integer id and
 * redirect to Index after saving.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using QuateVio.Models;
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.Areas.Property.Controllers.Products
{
    [Authorize(Roles = "Admin")]
    public class UnitsController : Controller
    {
        #region database access variables
        private readonly ApplicationDbContext _dbContext = new ApplicationDbContext();

        #endregion
        // GET: Admin/Unit
        [HandleError]
        public ActionResult Index()
        {
            // On a normal visit TempData is empty and a blank Unit backs the form; after a failed
            // Create it holds the rejected unit, which TempData keeps only for this next read.
            Unit unitNew = (Unit)(TempData["unit"] ?? new Unit());

            // Replaces the whole ViewData with the one saved by Create, which brings back its
            // ModelState errors; TempData keys are case-insensitive, so the "viewdata" key set in
            // Create is found under "ViewData".
            ViewData = (ViewDataDictionary)TempData["ViewData"];


            // The list is set after ViewData is replaced, because ViewBag writes into the current
            // ViewData and a value set earlier would be lost.
            this.ViewBag.unitList = _dbContext.Units.ToList<Unit>();
            return View(unitNew);
        }

        // GET: Admin/Unit/Details/5
        public ActionResult Details(int id)
        {
            return View();
        }

        // POST: Admin/Unit/Create
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create(Unit unit)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // The new Unit gets only the name and description, so any posted UnitId is
                    // left out.
                    Unit newUnit = new Unit();
                    newUnit.UnitName = unit.UnitName;
                    newUnit.Description = unit.Description;

                    _dbContext.Units.Add(newUnit);
                    _dbContext.SaveChanges();

                    return RedirectToAction("Index");
                }
                else
                {
                    // Redirecting instead of returning the view keeps Index's data loading in one
                    // place, while TempData carries the unit and its errors across the redirect.
                    TempData["unit"] = unit;
                    TempData["viewdata"] = this.ViewData;
                    
                    return RedirectToAction("Index");
                }

            }
            catch (Exception ex)
            {
                // Exceptions become a 404 result that carries the exception message.
                return HttpNotFound("Error in sever : " + ex.Message);
            }
        }

        // GET: Admin/Unit/Edit/5
        public ActionResult Edit(int id)
        {
            Unit unit = _dbContext.Units.Where(u => u.UnitId == id).FirstOrDefault();
            return View(unit);
        }

        // POST: Admin/Unit/Edit/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(int id, Unit unit)
        {
            try
            {
                if(ModelState.IsValid)
                {
                    Unit unitFromDb = _dbContext.Units.Where(u => u.UnitId == id).FirstOrDefault();
                    unitFromDb.UnitName = unit.UnitName;
                    unitFromDb.Description = unit.Description;

                    _dbContext.SaveChanges();
                    return RedirectToAction("Index");
                }
                else
                {
                    return View(unit);
                }
                
            }
            catch
            {
                return View(unit);
            }
        }

        // POST: Admin/Unit/Delete/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    Unit unit = _dbContext.Units.Where(u => u.UnitId == id).FirstOrDefault();

                    if (unit != null)
                    {
                        _dbContext.Units.Remove(unit);
                        _dbContext.SaveChanges();
                        return RedirectToAction("Index");
                    }
                    else
                    {
                        return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Product does not exist");
                    }
                }
                else
                {
                    return new HttpStatusCodeResult(HttpStatusCode.BadRequest, "Product does not exist");
                }

            }
            catch
            {
                // Exceptions render the Delete view with no model.
                return View();
            }
        }
        /// <summary>
        /// HandleError, as on Index, lets the MVC error filter show an error view when this action
        /// throws.
        /// </summary>
        [HandleError]
        public ActionResult error()
        {
            return View();
        }
    }
}
