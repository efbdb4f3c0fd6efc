// The main menu's personal-image panel (pictures for the FPS billboards): the Android gallery, or,
// with the setting GAME_PLATFORM=mac (or iphone), the Mac/iPhone panel with its open-file dialog.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	static partial class Scenes
	{
		/// <summary>
		/// Both image panels use this to build their slot dropdown. The options are the strings "0"
		/// to "8", nine in all, so each option's index equals its label.
		/// </summary>
		static Dropdown SlotChoice(GameObject panel)
		{
			List<string> slots = new List<string>();
			for (int i = 0; i < 9; i++) slots.Add(i.ToString());
			return Dropdown("DropdownPersonalImgID", panel, slots.ToArray());
		}

		static GameObject PersonalImagesPanel(GameObject canvas, GameObject main)
		{
			// An unset GAME_PLATFORM counts as "android". Lowercasing with the invariant culture
			// lets "Mac" or "IPHONE" match as well.
			string platform = (Environment.GetEnvironmentVariable("GAME_PLATFORM") ?? "android").ToLowerInvariant();
			// Only "mac" and "iphone" get the Mac-style panel, named PanelSaveImagesMac or
			// PanelSaveImagesIPHONE. Any other value, such as "windows", falls through to the
			// Android gallery panel below.
			if (platform == "mac" || platform == "iphone") return MacImagesPanel(canvas, main, platform == "mac" ? "PanelSaveImagesMac" : "PanelSaveImagesIPHONE");
			GameObject panel = Obj("PanelScrollItemsTumbinalView", canvas, false);
			Add<BBAndroidActivityAccess>(panel).wantPopolateScrollAtStart = true;
			BBPictureView view = Add<BBPictureView>(panel);
			view._ImagePickerPlugin = Add<ImagePickerPlugin>(panel);
			view.PanelMainMenu = main;
			view.LabelLoading = Label("LabelLoading", panel, "");
			view.panelScrollDataRoot = Obj("PanelScrollRoot", panel);
			view.imageZoomed = Add<RawImage>(Obj("RawImageZoomed", panel));
			// Load and Close both send getPictures to the panel itself, where BBPictureView sits;
			// the two buttons differ only in name and label.
			Button("ButtonLoadDataPaneldAllGamesView", panel, panel, "getPictures", "Load");
			Button("ButtonClosePaneldAllGamesView", panel, panel, "getPictures", "Close");
			view.PanelSelectPersonalImageID = Obj("PanelSelectPersonalImageID", panel, false);
			view.DropdownPersonalImgID = SlotChoice(view.PanelSelectPersonalImageID);
			Button("ButtonSavePersonalImage", view.PanelSelectPersonalImageID, panel, "gotSavePersonalPicturesButton", "Save");
			Button("ButtonExitPersonalImage", view.PanelSelectPersonalImageID, panel, "gotSavePersonalPicturesButton", "Exit");
			// The row factory is registered under "ItemPictureView" only when this panel is built,
			// and a row is made each time that name is loaded.
			Resources.AddPrefab("ItemPictureView", () => {
				GameObject item = Obj("ItemPictureView", null, true, "scrollViewItem");
				Add<RawImage>(Obj("ImagePicture", item));
				Label("TextOnPanel", item, "");
				foreach (string b in new[] { "ButtonZoom", "ButtonSave" }) {
					// Zoom sends gotClickOnZoom and Save sends gotClickOnSave. The null target is
					// replaced next: auto-find is turned off and the message is sent to the button
					// itself, so the BBDinamicButtonController added to it receives the click.
					GameObject button = Button(b, item, null, b == "ButtonZoom" ? "gotClickOnZoom" : "gotClickOnSave", "");
					BBUIButtonMessageForUUI message = button.GetComponent<BBUIButtonMessageForUUI>();
					message.wantAutoFind = false;
					message.toSendGameObject = button;
					BBDinamicButtonController relay = Add<BBDinamicButtonController>(button);
					relay.buttonOn = BBDinamicButtonController.ButtonOn.ThumbinailView;
					// Both links point at the one label found under the button as "Text". Without
					// that child, Find returns null and GetComponent throws.
					relay.imageLinkZoom = relay.imageLinkSave = button.transform.Find("Text").GetComponent<Text>();
				}
				return item;
			});
			return panel;
		}

		static GameObject MacImagesPanel(GameObject canvas, GameObject main, string name)
		{
			Add<BBMacBundleAccess>(Obj("_MACOpenDialog", canvas));
			GameObject panel = Obj(name, canvas, false);
			BBMacPersonalImageController mac = Add<BBMacPersonalImageController>(panel);
			mac.panelmainMenu = main;
			mac.imageSize = new Vector2(1024, 512);
			mac.TextAlert = Label("TextAlert", panel, "");
			mac.panelScrollDataRoot = Obj("PanelScrollRoot", panel);
			mac.RawImageZoomed = Add<RawImage>(Obj("RawImageZoomed", panel));
			foreach (string b in new[] { "ButtonLoadDataPaneldAllGamesView", "ButtonShowSavedImages", "ButtonClosePaneldAllGamesView" })
				Button(b, panel, panel, "getPictures", b.Substring(6));
			mac.PanelSelectPersonalImageID = Obj("PanelSelectPersonalImageID", panel, false);
			mac.DropdownPersonalImgID = SlotChoice(mac.PanelSelectPersonalImageID);
			Button("ButtonSavePersonalImage", mac.PanelSelectPersonalImageID, panel, "gotSavePersonalPicturesButton", "Save");
			Button("ButtonExitPersonalImage", mac.PanelSelectPersonalImageID, panel, "ButtonExitPersonalImage", "Exit");
			Resources.AddPrefab("ItemPictureViewOnMac", () => {
				GameObject item = Obj("ItemPictureViewOnMac", null, true, "scrollViewItem");
				Add<RawImage>(Obj("ImagePicture", item));
				Label("TextOnPanel", item, "");
				// Like the thumbnail buttons, the delete button sends to itself, and its relay
				// works in MacView mode. Its visible text is the separate TextOnButtonDelete
				// label, not the null button label.
				GameObject button = Button("ButtonDelete", item, null, "gotButtonDeleteOnMacView", null);
				button.GetComponent<BBUIButtonMessageForUUI>().wantAutoFind = false;
				button.GetComponent<BBUIButtonMessageForUUI>().toSendGameObject = button;
				BBDinamicButtonController relay = Add<BBDinamicButtonController>(button);
				relay.buttonOn = BBDinamicButtonController.ButtonOn.MacView;
				relay.textOnMacView = Label("TextOnButtonDelete", button, "");
				return item;
			});
			return panel;
		}
	}
}
