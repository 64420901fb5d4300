/*
 * Gives each test instance a fresh temporary prefs file and a zeroed changeMap.ordinal, and on
 * Dispose deletes that file and the pista1 track file; abre, corrida and the lookup helpers all
 * share the jogo field.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes through the example, each test with prefs of its own.
/// </summary>
public class Cenas : IDisposable
{
	protected Jogo jogo;

	public Cenas()
	{
		PlayerPrefs.arquivo = Path.GetTempFileName();
		changeMap.ordinal = 0;
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.arquivo);
		File.Delete(arquivoPista("pista1"));
	}

	protected void abre(params string[] args)
	{
		jogo = new Jogo(args);
	}

	protected void corrida(string carro = "MoveCarMotor")
	{
		// Default race start; the --carro option swaps which car script drives the player.
		abre("principal", "0", "Piloto", "1,0,0", "--carro", carro);
	}

	protected static string arquivoPista(string nome)
	{
		return Path.Combine(AppContext.BaseDirectory, "Resources", "pistas", nome + ".txt");
	}

	protected WheelCollider roda(string nome)
	{
		return jogo.acha(nome).GetComponent<WheelCollider>();
	}

	protected Transform objeto(string nome)
	{
		return jogo.acha(nome).transform;
	}
}
