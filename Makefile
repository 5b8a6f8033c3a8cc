stubs/libfiscal.so: stubs/fiscal.c
	cc -shared -fPIC -o $@ $<

test: stubs/libfiscal.so
	LD_LIBRARY_PATH=$(CURDIR)/stubs dotnet test tests

example: stubs/libfiscal.so
	LD_LIBRARY_PATH=$(CURDIR)/stubs dotnet run --project example -- $(PRINTER)

.PHONY: test example
