// Personal images for the FPS billboards: the Android gallery and the Mac/iPhone panel.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Covers the two ways in: the gallery list of pictures, and the file pick used when GAME_PLATFORM
/// is "iphone" or "mac".
/// </summary>
public class PersonalImageTests : GameTest
{
	/// <summary>
	/// Writes a solid w×h PNG of one colour into the folder, creating the folder if needed, and
	/// returns the file's path.
	/// </summary>
	string Picture(string folder, string name, int w, int h, Color c)
	{
		Texture2D t = new Texture2D(w, h);
		for (int y = 0; y < h; y++) for (int x = 0; x < w; x++) t.SetPixel(x, y, c);
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, name);
		File.WriteAllBytes(path, t.EncodeToPNG());
		return path;
	}

	[Fact]
	public void TheGallerySavesAResizedPictureForABillboardSlot()
	{
		string pictures = Path.Combine(dataDir, "pictures");
		// The gallery lists the pictures by name, so a_beach is row PictureID#0 and b_tree is row
		// PictureID#1.
		Picture(pictures, "a_beach.png", 8, 4, Color.blue);
		Picture(pictures, "b_tree.png", 6, 6, Color.green);
		SetNick("alice");
		Start();
		Do("click ButtonClassicMenu", "click ButtonChoosePersonalImages", "click ButtonLoadDataPaneldAllGamesView", "frames 3");
		Assert.Equal("Done Loaded : 2 Images", Get<Text>("LabelLoading").text);
		// Rows count from 0; the second row shows counter 1.
		Assert.Equal("Picture Counter = < 1 >", Find("PictureID#1").transform.Find("TextOnPanel").GetComponent<Text>().text);
		Do("click ButtonZoom");
		Texture zoomed = Get<RawImage>("RawImageZoomed").texture;
		Assert.Equal(8, zoomed.width);
		// a new zoom and the rows' rebuild release the textures they replace
		Texture thumb = Find("PictureID#0").transform.Find("ImagePicture").GetComponent<RawImage>().texture;
		Do("click PictureID#1/ButtonZoom");
		// A destroyed Unity object compares as false, so this checks that the first zoom's texture
		// was destroyed.
		Assert.False(zoomed);
		Do("click ButtonSave", "choose DropdownPersonalImgID 3", "click ButtonSavePersonalImage", "frames 3");
		Assert.False(thumb);
		Texture2D saved = ES2.LoadImage("alice#PersImgId#tmpPersonalImage#3.png");
		// The 8×4 picture is scaled to 1024×512, keeping its 2:1 shape; pixel (700, 300) lies
		// inside it and is blue.
		Assert.Equal(1024, saved.width);
		Assert.Equal(512, saved.height);
		Assert.Equal(Color.blue, saved.GetPixel(700, 300));
		// The gallery's list records each picture as "file#slot".
		Assert.Equal(new List<string> { "a_beach.png#3" }, ES2.LoadList<string>("listOfPersonalImages"));
		Assert.Equal("Picture Already Saved Index Code : 3", Find("PictureID#0").transform.Find("TextOnPanel").GetComponent<Text>().text);
		// the FPS editor's billboard 3 shows it
		BBStaticData.currentScenename = BBStaticData.sceneToLoad = "FPSScene0";
		BBStaticData.currentGameName = "Game1";
		BBStaticData.currentPlayerNick = "alice";
		BBStaticData.currentGameIsForPlay = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
		Do("frames 4");
		// Billboard code 3 shows the picture saved to slot 3.
		Texture shown = Find("_Billboard_code#3").transform.Find("_image_1").GetComponent<MeshRenderer>().material.mainTexture;
		Assert.Equal(1024, shown.width);
	}

	[Fact]
	public void TheMacPanelSavesListsAndDeletesPictures()
	{
		// GAME_OPEN_FILE supplies the path of the picked file on this platform.
		Environment.SetEnvironmentVariable("GAME_PLATFORM", "iphone");
		try {
			Environment.SetEnvironmentVariable("GAME_OPEN_FILE", Picture(dataDir, "pick.png", 4, 4, Color.red));
			SetNick("alice");
			Start();
			Do("click ButtonClassicMenu", "click ButtonChoosePersonalImages", "click ButtonLoadDataPaneldAllGamesView", "frames 2");
			Assert.True(Find("PanelSelectPersonalImageID").activeInHierarchy);
			Do("choose DropdownPersonalImgID 2", "click ButtonSavePersonalImage");
			// This path keeps a per-nick list, "alice_listOfPersonalImages", of bare names, unlike
			// the gallery's "file#slot" list.
			Assert.Equal(new List<string> { "tmpPersonalImage#2" }, ES2.LoadList<string>("alice_listOfPersonalImages"));
			Assert.Equal(1024, ES2.LoadImage("alice#PersImgId#tmpPersonalImage#2.png").width);
			Do("click ButtonShowSavedImages", "frames 2");
			Assert.Equal("Your Code ID : 2", Get<Text>("TextOnPanel").text);
			Do("click ButtonDelete", "frames 2");
			Assert.Empty(ES2.LoadList<string>("alice_listOfPersonalImages"));
			Assert.False(ES2.Exists("alice#PersImgId#tmpPersonalImage#2.png"));
			Assert.Equal("No Data Found...", Get<Text>("TextOnPanel").text);
		} finally {
			// Both variables are cleared so that later tests get the default platform.
			Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
			Environment.SetEnvironmentVariable("GAME_OPEN_FILE", null);
		}
	}

	[Fact]
	public void APictureOverOneMegabyteIsRefused()
	{
		Environment.SetEnvironmentVariable("GAME_PLATFORM", "mac");
		try {
			string big = Path.Combine(dataDir, "big.png");
			Directory.CreateDirectory(dataDir);
			// One byte over 1 MB; the seeded random bytes are no valid PNG, but the size check
			// refuses the file anyway.
			byte[] bytes = new byte[1024 * 1024 + 1];
			new System.Random(1).NextBytes(bytes);
			File.WriteAllBytes(big, bytes);
			Environment.SetEnvironmentVariable("GAME_OPEN_FILE", big);
			SetNick("alice");
			Start();
			Do("click ButtonClassicMenu", "click ButtonChoosePersonalImages", "click ButtonLoadDataPaneldAllGamesView", "frames 2");
			Assert.Equal("[ERROR] File Too Big Max 1MB", Get<Text>("TextAlert").text);
			Assert.False(Find("PanelSelectPersonalImageID").activeInHierarchy);
		} finally {
			Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
			Environment.SetEnvironmentVariable("GAME_OPEN_FILE", null);
		}
	}

	[Fact]
	public void ResizeScalesToTheAskedSize()
	{
		Texture2D t = new Texture2D(2, 1);
		t.SetPixel(0, 0, Color.red);
		t.SetPixel(1, 0, Color.green);
		// Scaling 2×1 to 4×2 makes each source pixel cover a 2×2 block: (1,1) lies in the red left
		// half and (2,0) in the green right half.
		Texture2D r = BBStaticData.Resize(t, 4, 2);
		Assert.Equal(4, r.width);
		Assert.Equal(2, r.height);
		Assert.Equal(Color.red, r.GetPixel(1, 1));
		Assert.Equal(Color.green, r.GetPixel(2, 0));
	}
}
