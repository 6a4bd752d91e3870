/*
 * Handles the main form's buttons, combo boxes and right-click menus for favorites, map bookmarks
 * and filters, and builds context menus for items clicked on the map. Add buttons and menu entries
 * create Favorite, MapBookmark or Filter objects, append them to mConfig's lists and refresh the
 * bound combo boxes. Selecting a combo entry then jumps to data, loads a map view or repopulates
 * the filtered grids. Context menus keep their subject in the menu's or item's Tag and use each
 * item's Name as an action key, which the matching click handler reads back in a switch. The
 * public Deleted and FilterEdited methods resync the combo boxes after the config lists change,
 * and a timer defers label recalculation until resizing stops.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Brirevik.Quamerio.VatSpy.Config;
using Brirevik.Quamerio.VatSpy.Data;
using Brirevik.Quamerio.VatSpy.Snapshots;
using Brirevik.Quamerio.VatSpy.Ui.Map;

namespace Brirevik.Quamerio.VatSpy.Ui.Forms
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Builds a favorite from whichever of the country, FIR or airport tabs is showing, and does
    /// nothing on any other tab. For FIR and airport the stored name joins the code and its
    /// looked-up name, so code X1 with name Alpha becomes "X1 - Alpha". A country uses its selected
    /// value for both name and code.
    /// </summary>
    private void BtnAddFavorite_Click(object sender, EventArgs e)
    {
      string name;
      string displayName;
      FavoriteType favoriteType;
      string code;

      switch (TabControlMain.SelectedTab.Name)
      {
        case "TabPageCountry":
          displayName = "country";
          name = mSelectedCountry;
          favoriteType = FavoriteType.Country;
          code = mSelectedCountry;
          break;

        case "TabPageFir":
          displayName = "FIR/ARTCC";
          name = string.Format("{0} - {1}", mSelectedFir, mDataManager.GetFIRName(mSelectedFir));
          favoriteType = FavoriteType.FIR;
          code = mSelectedFir;
          break;

        case "TabPageAirport":
          displayName = "airport";
          name = string.Format("{0} - {1}", mSelectedAirport, mDataManager.GetAirportName(mSelectedAirport));
          favoriteType = FavoriteType.Airport;
          code = mSelectedAirport;
          break;

        default:
          return;
      }

      AddFavorite(displayName, name, favoriteType, code);
    }

    /// <summary>
    /// Duplicates are found by comparing Name only, so the same code stored under a different name
    /// counts as new. The favorite is appended and the combo rebuilt only after the user answers
    /// Yes. No leaves the config unchanged.
    /// </summary>
    private void AddFavorite(string typeName, string name, FavoriteType type, string code)
    {
      var faveToAdd = new Favorite
      {
        IsHeader = false,
        Code = code,
        Name = name,
        Type = type
      };

      foreach (var fave in mConfig.Favorites)
      {
        if (faveToAdd.Name != fave.Name)
        {
          continue;
        }

        MessageBox.Show(string.Format("You've already marked this {0} as a favorite.", typeName),
          "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      var addMsg = string.Format("Add a favorite for the following {0}?\r\n\r\n    {1}", typeName, faveToAdd.Name);
      var result = MessageBox.Show(this, addMsg, "Add Favorite", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

      if (result == DialogResult.Yes)
      {
        mConfig.Favorites.Add(faveToAdd);
        PopulateFavoritesList();
      }
    }

    /// <summary>
    /// Selecting a favorite jumps to it at once. Index -1 occurs when the selection is cleared, and
    /// header entries have no target, so both are ignored.
    /// </summary>
    private void CboFavorites_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (CboFavorites.SelectedIndex == -1)
      {
        return;
      }

      var fave = CboFavorites.SelectedItem as Favorite;

      if (fave.IsHeader)
      {
        return;
      }

      switch (fave.Type)
      {
        case FavoriteType.Airport:
          DoJump(fave.Code, JumpType.Airport);
          break;

        case FavoriteType.FIR:
          DoJump(fave.Code, JumpType.FIR);
          break;

        // Country favorites jump by Name, which for favorites added from the country tab equals
        // the code.
        case FavoriteType.Country:
          DoJump(fave.Name, JumpType.CountryName);
          break;
      }
    }

    /// <summary>
    /// Keeps prompting until the user cancels, submits an empty name, or enters a name no bookmark
    /// uses yet. A fresh InputBox is created on each pass and disposed on every path out of that
    /// pass.
    /// </summary>
    private void BtnAddMapBookmark_Click(object sender, EventArgs e)
    {
      bool finished = false;

      while (!finished)
      {
        var promptDialog = new InputBox("Enter map bookmark name:", " Add Map Bookmark",
          @"^[\w \-]+$", "Please enter a name containing only letters, numbers, dashes, underscores and spaces.");
        DialogResult result = promptDialog.ShowDialog(this);

        // Cancel or an empty response ends the loop without adding anything.
        if (result != DialogResult.OK || promptDialog.Response == string.Empty)
        {
          finished = true;
          promptDialog.Dispose();
          continue;
        }

        // See if we already have a bookmark with this name.
        bool foundBookmark = false;
        foreach (var b in mConfig.MapBookmarks)
        {
          if (b.Name == promptDialog.Response)
          {
            foundBookmark = true;
            break;
          }
        }

        if (foundBookmark)
        {
          MessageBox.Show(this, "Another map bookmark already exists with that name. Please choose another.",
            "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        else
        {
          // The bookmark captures the current map view under the entered name.
          var b = mMapManager.GenBookmark(promptDialog.Response);
          mConfig.MapBookmarks.Add(b);
          (CboMapBookmarks.ComboBox.DataSource as BindingSource).ResetBindings(false);
          // Rebinding first makes the new item exist in the combo. Selecting it then raises the
          // selection handler when the index changes, and that handler loads the bookmark and
          // shows the map tab.
          CboMapBookmarks.SelectedItem = b;

          finished = true;
        }
        promptDialog.Dispose();
      }
    }

    /// <summary>
    /// Applies the chosen bookmark's view, switches to the map tab, and then records the resulting
    /// view through SaveView.
    /// </summary>
    private void CboMapBookmarks_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (CboMapBookmarks.ComboBox.SelectedIndex == -1)
      {
        return;
      }

      mMapManager.LoadBookmark(CboMapBookmarks.SelectedItem as MapBookmark);
      TabControlMain.SelectTab(TabPageMap);

      mMapManager.SaveView();
    }

    /// <summary>
    /// The new Filter is handed to the editor dialog to fill in, and it is added to the config only
    /// when the dialog returns OK. Cancel leaves the filter unused.
    /// </summary>
    private void BtnAddFilter_Click(object sender, EventArgs e)
    {
      var filter = new Filter();
      var dialog = new EditFilterForm(filter, true);
      DialogResult result = dialog.ShowDialog();
      dialog.Dispose();
      if (result != DialogResult.OK)
      {
        return;
      }

      // After the filter is appended, the combo's binding is reset so the new entry exists when it
      // is selected below.
      mConfig.Filters.Add(filter);
      (CboFilters.ComboBox.DataSource as BindingSource).ResetBindings(false);
      TabControlMain.SelectTab(TabPageFiltered);
      CboFilters.SelectedItem = filter;

      RepopulateFilteredControllersGrid();
      RepopulateFilteredFlightsGrid();
    }

    /// <summary>
    /// Remembers the chosen filter by its Name rather than the object, then refreshes both filtered
    /// grids and shows their tab.
    /// </summary>
    private void CboFilters_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (CboFilters.SelectedIndex == -1)
      {
        return;
      }

      mConfig.LastSelectedFilter = (CboFilters.SelectedItem as Filter).Name;

      RepopulateFilteredControllersGrid();
      RepopulateFilteredFlightsGrid();
      TabControlMain.SelectTab(TabPageFiltered);
    }

    /// <summary>
    /// Hands the URL to the operating system shell. Any exception from Process.Start is caught and
    /// dropped, so a failed launch shows nothing to the user.
    /// </summary>
    private void OpenUrl(string url)
    {
      try
      {
        Process.Start(url);
      }
      catch
      {
      }
    }

    private void BtnHelp_Click(object sender, EventArgs e)
    {
      OpenUrl(MAIN_HELP_URL);
    }

    /// <summary>
    /// The settings form is modal and owned by this form, so the main form is blocked until it
    /// closes.
    /// </summary>
    private void BtnSettings_Click(object sender, EventArgs e)
    {
      var form = mFormFactory.CreateSettingsForm();
      form.ShowDialog(this);
    }

    /// <summary>
    /// The selection handler is detached while the list is rebuilt and cleared, so setting index -1
    /// and null triggers no jump. It is reattached afterwards. FilterDeleted and MapBookmarkDeleted
    /// follow the same detach, rebind, clear and reattach order for their combos.
    /// </summary>
    public void FavoriteDeleted()
    {
      CboFavorites.SelectedIndexChanged -= CboFavorites_SelectedIndexChanged;
      PopulateFavoritesList();
      CboFavorites.SelectedIndex = -1;
      CboFavorites.SelectedItem = null;
      CboFavorites.SelectedIndexChanged += CboFavorites_SelectedIndexChanged;
    }

    /// <summary>
    /// Leaves no filter selected and does not repopulate the grids while the combo is rebound.
    /// </summary>
    public void FilterDeleted()
    {
      CboFilters.SelectedIndexChanged -= CboFilters_SelectedIndexChanged;
      (CboFilters.ComboBox.DataSource as BindingSource).ResetBindings(false);
      CboFilters.SelectedIndex = -1;
      CboFilters.SelectedItem = null;
      CboFilters.SelectedIndexChanged += CboFilters_SelectedIndexChanged;
    }

    /// <summary>
    /// The bookmark combo is cleared the same way, so no bookmark view is loaded or saved during
    /// the rebind.
    /// </summary>
    public void MapBookmarkDeleted()
    {
      CboMapBookmarks.SelectedIndexChanged -= CboMapBookmarks_SelectedIndexChanged;
      (CboMapBookmarks.ComboBox.DataSource as BindingSource).ResetBindings(false);
      CboMapBookmarks.SelectedIndex = -1;
      CboMapBookmarks.SelectedItem = null;
      CboMapBookmarks.SelectedIndexChanged += CboMapBookmarks_SelectedIndexChanged;
    }

    /// <summary>
    /// Whether the edited filter is the selected one is checked before rebinding. If it is, the
    /// filter is reselected and both grids are rebuilt so they apply its new settings. Editing any
    /// other filter only refreshes the combo.
    /// </summary>
    public void FilterEdited(Filter editedFilter)
    {
      bool isActiveFilter = (CboFilters.SelectedItem == editedFilter);
      (CboFilters.ComboBox.DataSource as BindingSource).ResetBindings(false);

      if (isActiveFilter)
      {
        CboFilters.SelectedItem = editedFilter;

        RepopulateFilteredControllersGrid();
        RepopulateFilteredFlightsGrid();
      }
    }

    /// <summary>
    /// Each resize restarts the label timer, so labels are recalculated once, one timer interval
    /// after resizing stops. Clearing mJustZoomed keeps that tick from saving the view. The GL
    /// projection is updated immediately for the new size.
    /// </summary>
    private void TaoMain_Resize(object sender, EventArgs e)
    {
      mJustZoomed = false;
      mFlightLabelRepositionTimer.Stop();
      mFlightLabelRepositionTimer.Start();
      mMapManager.SetGlProjection();
    }

    public void ShowMap()
    {
      TabControlMain.SelectTab(TabPageMap);
    }

    /// <summary>
    /// The tick runs once: stopping the timer first keeps it from firing again. The view is saved
    /// only when mJustZoomed is true, and the flag is cleared either way.
    /// </summary>
    private void FlightLabelRepositionTimer_Tick(object sender, EventArgs e)
    {
      mFlightLabelRepositionTimer.Stop();
      mMapManager.RecalcFlightLabelPositions();

      if (mJustZoomed)
      {
        mMapManager.SaveView();
      }
      mJustZoomed = false;
    }

    /// <summary>
    /// Nothing is shown when there is no current popup. The point moves 6 pixels left and 20 up, so
    /// a click at (100, 200) opens the menu at (94, 180). Popup types not listed show no menu.
    /// </summary>
    private void ShowMapContextMenu(Point loc)
    {
      if (mMapManager.CurrentMapPopupInfo == null)
      {
        return;
      }

      loc.Offset(-6, -20);

      switch (mMapManager.CurrentMapPopupInfo.Type)
      {
        case MapPopupType.Flight:
          ShowFlightContextMenu(TaoMain, mMapManager.CurrentMapPopupInfo.InfoObject as Flight, loc);
          break;

        case MapPopupType.StaffedFir:
        case MapPopupType.StaffedUir:
        case MapPopupType.Approach:
        case MapPopupType.UnstaffedAirport:
        case MapPopupType.Airport:
          ShowATCContextMenu(mMapManager.CurrentMapPopupInfo, loc);
          break;

        case MapPopupType.Departures:
        case MapPopupType.Arrivals:
          ShowArrDepContextMenu(mMapManager.CurrentMapPopupInfo, loc);
          break;

        case MapPopupType.UnstaffedFir:
          ShowUnstaffedFIRContextMenu(mMapManager.CurrentMapPopupInfo.Icao, loc);
          break;
      }
    }

    /// <summary>
    /// Returns a menu whose first item is a disabled bold title and whose second is a separator,
    /// and callers append their items after these. Both margins are hidden.
    /// </summary>
    private ContextMenuStrip CreateTitledContextMenu(string title)
    {
      var menu = new ContextMenuStrip
      {
        ShowCheckMargin = false,
        ShowImageMargin = false,
      };

      menu.Items.Add(new ToolStripMenuItem(title));
      menu.Items[0].Enabled = false;

      var boldFont = new Font(menu.Items[0].Font.FontFamily, menu.Items[0].Font.Size, FontStyle.Bold);
      menu.Items[0].Font = boldFont;

      menu.Items.Add(new ToolStripSeparator());

      // The menu and its font are released once it has closed and its click is handled.
      menu.Closed += (s, e) => BeginInvoke(new Action(() => { menu.Dispose(); boldFont.Dispose(); }));

      return menu;
    }

    /// <summary>
    /// The flight is stored in the menu Tag, and each item's Name is the key that
    /// OnFlightContextMenuClick switches on. Show On Map appears only outside the map control and
    /// never for prefiled flights. The line toggle appears only on the map and is disabled when the
    /// flight has neither a planned departure nor a destination.
    /// </summary>
    private void ShowFlightContextMenu(Control ctrl, Flight flight, Point loc)
    {
      ContextMenuStrip menu = CreateTitledContextMenu(flight.Callsign);
      menu.Tag = flight;

      menu.Items.Add(new ToolStripMenuItem("Flight Details", null, OnFlightContextMenuClick, "flight_details"));

      if (ctrl != TaoMain && !flight.Prefile)
      {
        menu.Items.Add(new ToolStripMenuItem("Show On Map", null, OnFlightContextMenuClick, "show_on_map"));
      }

      if (flight.PlannedDep != string.Empty)
      {
        menu.Items.Add(new ToolStripMenuItem(flight.PlannedDep + " Details", null, OnFlightContextMenuClick,
          "dep_details"));
      }

      if (flight.PlannedDest != string.Empty)
      {
        menu.Items.Add(new ToolStripMenuItem(flight.PlannedDest + " Details", null, OnFlightContextMenuClick,
          "dest_details"));
      }

      if (flight.PlannedDep != string.Empty)
      {
        menu.Items.Add(new ToolStripMenuItem(flight.PlannedDep + " METAR", null, OnFlightContextMenuClick,
          "dep_metar"));
      }

      if (flight.PlannedDest != string.Empty)
      {
        menu.Items.Add(new ToolStripMenuItem(flight.PlannedDest + " METAR", null, OnFlightContextMenuClick,
          "dest_metar"));
      }

      if (ctrl == TaoMain)
      {
        var item = new ToolStripMenuItem("Toggle Dep/Dest Lines", null, OnFlightContextMenuClick,
          "toggle_dep_dest_lines");
        item.Enabled = (flight.PlannedDep != string.Empty) || (flight.PlannedDest != string.Empty);
        menu.Items.Add(item);
      }

      // Disabled for an empty route, because Clipboard.SetText rejects an empty string.
      var routeItem = new ToolStripMenuItem("Copy Route", null, OnFlightContextMenuClick, "copy_route");
      routeItem.Enabled = (flight.Route != string.Empty);
      menu.Items.Add(routeItem);

      // Stats need a member id, so the item is disabled when Cid is empty.
      var statsItem = new ToolStripMenuItem("QUAMERIO Member Stats", null, OnFlightContextMenuClick, "quamerio_stats");
      statsItem.Enabled = flight.Cid != string.Empty;
      menu.Items.Add(statsItem);

      menu.Show(ctrl, loc);
    }

    /// <summary>
    /// The title is the code and airport name for airport popups, the approach circle label for
    /// approach popups, and the code alone for staffed FIR and UIR popups. Any other type leaves
    /// the title empty.
    /// </summary>
    private void ShowATCContextMenu(MapPopupInfo popupInfo, Point loc)
    {
      string title = string.Empty;

      switch (popupInfo.Type)
      {
        case MapPopupType.UnstaffedAirport:
        case MapPopupType.Airport:
          {
            title = string.Format("{0} - {1}", popupInfo.Icao, popupInfo.AirportName);
            break;
          }

        case MapPopupType.Approach:
          {
            title = string.Format("{0} APP/DEP", (popupInfo.InfoObject as AirportPositionInfo).AppCircleLabel);
            break;
          }

        case MapPopupType.StaffedFir:
        case MapPopupType.StaffedUir:
          {
            title = popupInfo.Icao;
            break;
          }
      }

      ContextMenuStrip menu = CreateTitledContextMenu(title);
      // The popup goes in the menu Tag and each controller in its own item Tag, so the click
      // handler can reach both.
      menu.Tag = popupInfo;

      switch (popupInfo.Type)
      {
        case MapPopupType.Approach:
        case MapPopupType.UnstaffedAirport:
        case MapPopupType.Airport:
          if (popupInfo.InfoObject != null)
          {
            bool addedAtc = false;

            foreach (var c in (popupInfo.InfoObject as AirportPositionInfo).Members)
            {
              var atcItem = new ToolStripMenuItem(c.Callsign + " Details", null, OnATCContextMenuClick, "atc_details");

              // Approach popups list only APP and DEP controllers, airport popups list all the
              // others, and unstaffed-airport popups list every member.
              if (popupInfo.Type == MapPopupType.Approach)
              {
                if (c.Facility != Facility.APP && c.Facility != Facility.DEP)
                {
                  continue;
                }
              }

              if (popupInfo.Type == MapPopupType.Airport)
              {
                if (c.Facility == Facility.APP || c.Facility == Facility.DEP)
                {
                  continue;
                }
              }

              atcItem.Tag = c;

              menu.Items.Add(atcItem);
              addedAtc = true;
            }

            // A separator follows the controller items only when at least one was added, so none
            // appears directly under the title separator.
            if (addedAtc)
            {
              menu.Items.Add(new ToolStripSeparator());
            }
          }

          menu.Items.Add(new ToolStripMenuItem(popupInfo.Icao + " Details", null, OnATCContextMenuClick,
            "apt_details"));
          menu.Items.Add(new ToolStripMenuItem(popupInfo.Icao + " METAR", null, OnATCContextMenuClick, "metar"));

          if (popupInfo.InfoObject != null)
          {
            // The line toggle is added only when position info exists, and it is enabled only when
            // the airport has inbound or outbound flights.
            var item = new ToolStripMenuItem("Toggle Inbound/Outbound Flight Lines", null, OnATCContextMenuClick,
              "toggle_dep_dest_lines");
            item.Enabled = (popupInfo.InfoObject as AirportPositionInfo).Operations.Inbounds.Count > 0 ||
                           (popupInfo.InfoObject as AirportPositionInfo).Operations.Outbounds.Count > 0;
            menu.Items.Add(item);
          }

          menu.Items.Add(new ToolStripMenuItem("Add " + popupInfo.Icao + " to Favorites", null, OnATCContextMenuClick,
            "add_favorite"));

          break;

        // Staffed FIRs get controller items followed by details and favorite entries. Staffed UIRs
        // get controller items only.
        case MapPopupType.StaffedFir:
          foreach (var c in (popupInfo.InfoObject as FirPositionInfo).Members)
          {
            var atcItem = new ToolStripMenuItem(c.Callsign + " Details", null, OnATCContextMenuClick, "atc_details");
            atcItem.Tag = c;

            menu.Items.Add(atcItem);
          }

          menu.Items.Add(new ToolStripSeparator());
          menu.Items.Add(new ToolStripMenuItem(popupInfo.Icao + " Details", null, OnATCContextMenuClick,
            "fir_details"));
          menu.Items.Add(new ToolStripMenuItem("Add " + popupInfo.Icao + " to Favorites", null, OnATCContextMenuClick,
            "add_favorite"));
          break;

        case MapPopupType.StaffedUir:
          {
            foreach (var c in (popupInfo.InfoObject as UirPositionInfo).Members)
            {
              var atcItem = new ToolStripMenuItem(c.Callsign + " Details", null, OnATCContextMenuClick, "atc_details");
              atcItem.Tag = c;

              menu.Items.Add(atcItem);
            }

            break;
          }
      }

      menu.Show(TaoMain, loc);
    }

    /// <summary>
    /// Lists each arrival or departure of the airport and tags every item with its flight. The menu
    /// Tag is left unset, so the handler reads the item Tag instead.
    /// </summary>
    private void ShowArrDepContextMenu(MapPopupInfo popupInfo, Point loc)
    {
      ContextMenuStrip menu =
        CreateTitledContextMenu(popupInfo.Icao + (popupInfo.Type == MapPopupType.Arrivals
          ? " Arrivals"
          : " Departures"));

      if (popupInfo.Type == MapPopupType.Arrivals)
      {
        foreach (var f in (popupInfo.InfoObject as AirportPositionInfo).Operations.Arrivals)
        {
          var flightItem = new ToolStripMenuItem(f.Callsign + " Details", null, OnArrDepContextMenuClick, "flight_details");
          flightItem.Tag = f;

          menu.Items.Add(flightItem);
        }
      }
      else
      {
        foreach (var f in (popupInfo.InfoObject as AirportPositionInfo).Operations.Departures)
        {
          var flightItem = new ToolStripMenuItem(f.Callsign + " Details", null, OnArrDepContextMenuClick, "flight_details");
          flightItem.Tag = f;

          menu.Items.Add(flightItem);
        }
      }

      menu.Show(TaoMain, loc);
    }

    /// <summary>
    /// The title keeps the full name. The code stored in the Tag and used in item text is cut to
    /// four characters when characters four to eleven equal " Oceanic", so "ABCD Oceanic" becomes
    /// "ABCD".
    /// </summary>
    private void ShowUnstaffedFIRContextMenu(string fir, Point loc)
    {
      ContextMenuStrip menu = CreateTitledContextMenu(fir);

      if (fir.Length >= 12 && fir.Substring(4, 8) == " Oceanic")
      {
        fir = fir.Substring(0, 4);
      }

      menu.Tag = fir;

      menu.Items.Add(new ToolStripMenuItem(fir + " Details", null, OnUnstaffedFIRContextMenuClick, "fir_details"));
      menu.Items.Add(new ToolStripMenuItem("Add " + fir + " to Favorites", null, OnUnstaffedFIRContextMenuClick,
        "add_favorite"));

      menu.Show(TaoMain, loc);
    }

    /// <summary>
    /// Centers on the flight's position at the fixed SHOW_FLIGHT_ON_MAP_ZOOM level, switches to the
    /// map tab and saves the resulting view.
    /// </summary>
    public void ShowFlightOnMap(Flight flight)
    {
      mMapManager.Recenter(flight.Loc);
      mMapManager.SetZoom(SHOW_FLIGHT_ON_MAP_ZOOM);
      TabControlMain.SelectTab(TabPageMap);

      mMapManager.SaveView();
    }

    /// <summary>
    /// The flight comes from the owning menu's Tag, set by ShowFlightContextMenu, and the clicked
    /// item's Name selects the action.
    /// </summary>
    private void OnFlightContextMenuClick(object sender, EventArgs e)
    {
      var flight = (sender as ToolStripMenuItem).Owner.Tag as Flight;
      string action = (sender as ToolStripMenuItem).Name;

      switch (action)
      {
        // Reuses the one details form: it is refilled each time and shown only when hidden.
        case "flight_details":
          mFlightDetailsForm.Populate(flight);
          if (!mFlightDetailsForm.Visible)
          {
            mFlightDetailsForm.Show(this);
          }

          break;

        case "show_on_map":
          ShowFlightOnMap(flight);
          break;

        case "dep_details":
          DoJump(flight.PlannedDep, JumpType.Airport);
          break;

        case "dest_details":
          DoJump(flight.PlannedDest, JumpType.Airport);
          break;

        // Only four-character codes are fetched, and anything else ends the action without opening
        // the METAR form. Otherwise the form is shown if hidden and then given the code in upper
        // case.
        case "dep_metar":
          {
            string icao = flight.PlannedDep;

            if (icao.Length != 4)
            {
              break;
            }

            if (!mMetarForm.Visible)
            {
              mMetarForm.Show(this);
            }

            mMetarForm.Fetch(icao.ToUpper());

            break;
          }

        case "dest_metar":
          {
            string icao = flight.PlannedDest;

            if (icao.Length != 4)
            {
              break;
            }

            if (!mMetarForm.Visible)
            {
              mMetarForm.Show(this);
            }

            mMetarForm.Fetch(icao.ToUpper());
           
            break;
          }

        case "toggle_dep_dest_lines":
          mMapManager.ToggleFlightDepDestLines(flight.Callsign);
          break;

        case "copy_route":
          Clipboard.SetText(flight.Route);
          MessageBox.Show(this, flight.Callsign + "'s route has been copied to your clipboard.", "Copy Route",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
          break;

        // Appends the member id as an id query parameter, so id 123 gives the base URL plus
        // "?id=123".
        case "quamerio_stats":
          OpenUrl(mSnapshotManager.MemberStatsUrl + "?id=" + flight.Cid);
          break;
      }
    }

    /// <summary>
    /// The popup info comes from the menu Tag. Its code is trimmed of an Oceanic suffix, as in the
    /// unstaffed FIR menu, before any action uses it.
    /// </summary>
    private void OnATCContextMenuClick(object sender, EventArgs e)
    {
      var popupInfo = (sender as ToolStripMenuItem).Owner.Tag as MapPopupInfo;
      string icao = popupInfo.Icao;

      if (icao.Length >= 12 && icao.Substring(4, 8) == " Oceanic")
      {
        icao = icao.Substring(0, 4);
      }

      string action = (sender as ToolStripMenuItem).Name;

      switch (action)
      {
        // The controller is read from the clicked item's own Tag, not the menu's.
        case "atc_details":
          {
            var atc = (sender as ToolStripMenuItem).Tag as Atc;
            mAtcDetailsForm.Populate(atc);
            if (!mAtcDetailsForm.Visible)
            {
              mAtcDetailsForm.Show(this);
            }

            break;
          }

        case "apt_details":
          DoJump(icao, JumpType.Airport);
          break;

        case "metar":
          {
            if (icao.Length != 4)
            {
              break;
            }

            if (!mMetarForm.Visible)
            {
              mMetarForm.Show(this);
            }

            mMetarForm.Fetch(icao.ToUpper());

            break;
          }

        case "toggle_dep_dest_lines":
          mMapManager.ToggleAptDepDestLines(icao);
          break;

        // Staffed FIR popups become FIR favorites. Every other popup type here, approach included,
        // is stored as an airport favorite under the trimmed code.
        case "add_favorite":
          {
            AddFavorite(popupInfo.Type == MapPopupType.StaffedFir ? "FIR/ARTCC" : "airport",
              icao + " - " +
              (popupInfo.Type == MapPopupType.StaffedFir ? mDataManager.GetFIRName(icao) : mDataManager.GetAirportName(icao)),
              popupInfo.Type == MapPopupType.StaffedFir ? FavoriteType.FIR : FavoriteType.Airport,
              icao);
            break;
          }

        case "fir_details":
          DoJump(icao, JumpType.FIR);
          break;
      }
    }

    /// <summary>
    /// Only the flight details action exists here. The flight is read from the item Tag because
    /// arrival and departure menus carry no menu Tag.
    /// </summary>
    private void OnArrDepContextMenuClick(object sender, EventArgs e)
    {
      var flight = (sender as ToolStripMenuItem).Tag as Flight;
      string action = (sender as ToolStripMenuItem).Name;

      switch (action)
      {
        case "flight_details":
          mFlightDetailsForm.Populate(flight);
          if (!mFlightDetailsForm.Visible)
          {
            mFlightDetailsForm.Show(this);
          }

          break;
      }
    }

    /// <summary>
    /// The FIR code was already trimmed when the menu was built, so it is used exactly as stored in
    /// the menu Tag.
    /// </summary>
    private void OnUnstaffedFIRContextMenuClick(object sender, EventArgs e)
    {
      string fir = (sender as ToolStripMenuItem).Owner.Tag as string;
      string action = (sender as ToolStripMenuItem).Name;

      switch (action)
      {
        case "fir_details":
          DoJump(fir, JumpType.FIR);
          break;

        case "add_favorite":
          AddFavorite("FIR/ARTCC", fir + " - " + mDataManager.GetFIRName(fir), FavoriteType.FIR, fir);
          break;
      }
    }
  }
}
