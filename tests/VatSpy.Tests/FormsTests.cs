/*
 * Drives two dialogs through the Dialogs helper, which takes the form, an owner (null here) and
 * steps run in turn. Each step sets controls by name and clicks a button. The assertions then
 * check the dialog result, what the form wrote back and the captions of the message boxes recorded
 * in Boxes. In each test the first attempt must be refused with one box and the second accepted.
 */
using System.Windows.Forms;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Ui;
using BelnoBex.Quamerio.VatSpy.Ui.Forms;
using Xunit;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    public class FormsTests
    {
        [Fact]
        public void InputBoxRefusesANameThatDoesNotMatchItsPattern()
        {
            // The pattern allows only word characters, spaces and hyphens, so "bad/name" fails on
            // its slash while "Good name" passes.
            var box = new InputBox("Enter map bookmark name:", " Add Map Bookmark", @"^[\w \-]+$", "Letters only.");
            var dialogs = new Dialogs();

            var result = dialogs.Run(box, null, () =>
            {
                Dialogs.Find<TextBox>(box, "TxtResponse").Text = "bad/name";
                Dialogs.Click(box, "BtnOk");
            }, () =>
            {
                Dialogs.Find<TextBox>(box, "TxtResponse").Text = "Good name";
                Dialogs.Click(box, "BtnOk");
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Good name", box.Response);
            // Only the refused attempt raised a box; the accepted one raised none.
            Assert.Equal(new[] { "Error" }, dialogs.Boxes);
        }
    
        [Fact]
        public void FilterDialogBuildsTheFilterItDescribesAndRefusesAnEmptyOne()
        {
            var filter = new Filter();
            var form = new EditFilterForm(filter, true);
            var dialogs = new Dialogs();
            // The queued answer is what the departure-airport button receives when it asks for a
            // code; the filter then matches a plan departing "KBOS".
            dialogs.Inputs.Enqueue("kbos");

            var result = dialogs.Run(form, null, () =>
            {
                Dialogs.Find<TextBox>(form, "txtName").Text = " Boston departures ";
                Dialogs.Click(form, "btnSave");
            }, () =>
            {
                // Saving with nothing but a name was refused with one box; the second save adds
                // none, as checked after the run.
                Assert.Single(dialogs.Boxes);
                Dialogs.Click(form, "btnAddDepAirport");
                Dialogs.Find<ListBox>(form, "lstFlightStatii").SetSelected((int)FlightStatus.Airborne, true);
                Dialogs.Click(form, "btnSave");
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Single(dialogs.Boxes);
            // The spaces around the typed name are trimmed.
            Assert.Equal("Boston departures", filter.Name);
            var flight = new Flight { HasFlightPlan = true, PlannedDep = "KBOS", PlannedDest = "EGLL", Status = FlightStatus.Airborne };
            Assert.True(filter.Matches(flight));
            flight.Status = FlightStatus.Departing;
            Assert.False(filter.Matches(flight));
            flight.Status = FlightStatus.Airborne;
            flight.PlannedDep = "KJFK";
            Assert.False(filter.Matches(flight));
        }
    }
}
